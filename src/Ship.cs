/*
 * Shows the ship under repair and feeds metal into it. Start finds OnPlanet on "Main Camera" and
 * PlayerMoves on the Player-tagged object. It enables renderers for the installed hyperdrive,
 * engines, cargo boxes and tanks, then computes progress b = shipmetal / shiptotalmetal * 100.
 * Parts whose band isn't reached get "prj" sprites. The bands are base 40, hyperdrive 55, tanks
 * 55–70, engines 70–85 and boxes 85–100. Each NextHour moves up to 50 metal into the hull and
 * calls RefreshShip, which swaps in finished sprites as bands pass. At 100 it marks the ship
 * complete and cancels the player's action.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Ship : MonoBehaviour {

    public SpriteRenderer ship, hyper;
    public SpriteRenderer[] engines,boxes,tanks;
    public OnPlanet onplanet;
    public PlayerMoves player;
    /// <summary>
    /// Loop counter kept as a field and shared by Start and RefreshShip.
    /// </summary>
    int i;
    /// <summary>
    /// Parts at or above their threshold keep whatever sprite their renderer already has.
    /// </summary>
    void Start () {
        onplanet = GameObject.Find("Main Camera").GetComponent<OnPlanet>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMoves>();
        if (onplanet.planetxml.shiphyper > 0) hyper.enabled = true;
        for(i = 0; i < onplanet.planetxml.shipengine; i++)
        {
            engines[i].enabled = true;
        }
        for (i = 0; i < onplanet.planetxml.shipcargo; i++)
        {
            boxes[i].enabled = true;
        }
        for (i = 0; i < onplanet.planetxml.shiptank; i++)
        {
            // Only the first two tank renderers are ever touched, whatever shiptank holds.
            if (i < 2)
            {
                tanks[i].enabled = true;
            }
        }
        float b;
        // The float cast makes the ratio fractional. For example, 300 of 1000 metal gives 0.3,
        // which becomes 30 percent.
        b = (float)onplanet.planetxml.shipmetal / onplanet.planetxml.shiptotalmetal;
        b *= 100;
        if(b < 40)
        {
            ship.sprite = Resources.Load<Sprite>("shipbaseprj");
        }
        if (b < 55)
        {
            hyper.sprite = Resources.Load<Sprite>("shiphyperprj");
        }
        if(b < 70)
        {
            for (i = 0; i < onplanet.planetxml.shiptank; i++)
            {
                if (i < 2)
                {
                    // Each tank owns an equal slice of 55–70. With two tanks, tank 0 finishes at
                    // 62.5 and tank 1 at 70.
                    if (b < 55 + 15f / onplanet.planetxml.shiptank * (i + 1))
                    {
                        tanks[i].sprite = Resources.Load<Sprite>("shiptankprj");
                    }
                }
            }
        }
        if(b < 85)
        {
            for (i = 0; i < onplanet.planetxml.shipengine; i++)
            {
                // Engines split 70–85 the same way. Three engines finish at 75, 80 and 85.
                if (b < 70 + 15f / onplanet.planetxml.shipengine * (i + 1))
                {
                    engines[i].sprite = Resources.Load<Sprite>("shipengineprj");
                }
            }
        }
        if (b < 100)
        {
            for (i = 0; i < onplanet.planetxml.shipcargo; i++)
            {
                if (b < 85 + 15f / onplanet.planetxml.shipcargo * (i + 1))
                {
                    boxes[i].sprite = Resources.Load<Sprite>("shipboxprj");
                }
            }
        }
    }
    /// <summary>
    /// Moves up to 50 metal per hour into the hull. With no metal left, it cancels the player's
    /// action instead.
    /// </summary>
    public void NextHour()
    {
        if (onplanet.metal > 0)
        {
            int metaltake = 0;
            // The comparison is strictly greater than, so exactly 50 takes the else path and still
            // moves 50. A stock of 30.6 moves 31 and leaves 0.
            if (onplanet.metal - 50 > 0)
            {
                metaltake = 50;
                onplanet.metal = onplanet.metal - 50;
            }
            else
            {
                metaltake = Mathf.RoundToInt(onplanet.metal);
                onplanet.metal = 0;
            }
           
            onplanet.planetxml.shipmetal += metaltake;
            // Refreshes the stored-metal label, rounded to two decimals.
            onplanet.metaltext.text = onplanet.locale.langdata[2] + ": " + Math.Round(onplanet.metal, 2) + " " + onplanet.locale.langdata[12];
            RefreshShip();
        } else
        {
            player.Cancel();
        }
    }
    
    /// <summary>
    /// Swaps each part to its finished sprite once b passes its band end. The name checks skip
    /// Resources.Load when the sprite is already set.
    /// </summary>
    public void RefreshShip()
    {
        float b;
        b = (float)onplanet.planetxml.shipmetal / onplanet.planetxml.shiptotalmetal;
        b *= 100;
        if(b > 40 && ship.sprite.name != "shipbase")
        {
            ship.sprite = Resources.Load<Sprite>("shipbase");
        }
        if (b > 55 && hyper.sprite.name != "shiphyper")
        {
            hyper.sprite = Resources.Load<Sprite>("shiphyper");
        }
        if (b > 55)
        {
            // Each tank's slice of 55–70. Two tanks give 7.5 each.
            float onetank = 15f / onplanet.planetxml.shiptank;
            for (i = 0; i < onplanet.planetxml.shiptank; i++)
            {
                if (i < 2)
                {
                    if (b > 55 + (onetank * (i + 1)))
                        if (tanks[i].sprite.name != "shiptank")
                        {
                            tanks[i].sprite = Resources.Load<Sprite>("shiptank");
                        }
                }
            }
        }
        if (b > 70)
        {
            float oneengine = 15f / onplanet.planetxml.shipengine;
            for (i = 0; i < onplanet.planetxml.shipengine; i++)
            {

                if (b > 70 + (oneengine * (i + 1)))
                    if (engines[i].sprite.name != "shipengine")
                    {
                        engines[i].sprite = Resources.Load<Sprite>("shipengine");
                    }
            }
        }
        if (b > 85)
        {
            float onebox = 15f / onplanet.planetxml.shipcargo;
            for (i = 0; i < onplanet.planetxml.shipcargo; i++)
            {
                if (b > 85 + (onebox * (i + 1)))
                {
                    if (boxes[i].sprite.name != "shipbox")
                        boxes[i].sprite = Resources.Load<Sprite>("shipbox");
                }
            }
        }
        // A full hull ends the building action and sets shipcomplete in planetxml.
        if(b >= 100)
        {
            player.Cancel();
            onplanet.planetxml.shipcomplete = true;
        }
    }
}
