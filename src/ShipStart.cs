/*
 * Plays the take-off sequence when leaving a planet. Start decrypts the saved star-system data and
 * the ship's build data, dresses the ground, mountain, cloud and sky layers in the style of the
 * planet being left, and shows only the ship parts that were built. It then starts the SStart
 * coroutine. SStart waits, plays the start sound and swings the engines 80 degrees. It then fires
 * the exhaust and sand effects that match the engine count, lifts the ship until its y reaches 9,
 * and loads scene 3 with the Scene pref set to 6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SceneManagement;

public class ShipStart : MonoBehaviour
{
    public SpaceXML spacexml;
    public PlanetXML planetxml;
    public SpriteRenderer[] engines;
    public SpriteRenderer[] boxes;
    public SpriteRenderer[] tanks;
    public SpriteRenderer ground;
    public SpriteRenderer mountains;
    public SpriteRenderer clouds; public SpriteRenderer clouds2;
    public SpriteRenderer sky;
    public SpriteRenderer hyper;
    public AudioSource astart;
    public AudioSource aengine;
    public AudioSource aservo;
    public Transform ship;
    public Transform engine1;
    public Transform engine2;
    public Transform engine3;
    public Transform engine4;
    public ParticleSystem e1fire;
    public ParticleSystem e2fire;
    public ParticleSystem e3fire;
    public ParticleSystem e4fire;
    public ParticleSystem sand1;
    public ParticleSystem sand2;
    /// <summary>
    /// One-based resource numbers made from the zero-based style indices saved for each planet;
    /// they are only used to build sprite paths.
    /// </summary>
    int groundid;
    int mountainsid;
    int cloudsid;
    int skyid;
    /// <summary>
    /// A cached one-second delay, reused for both pauses in SStart.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(1);
    int i;
    void Start()
    {
        // Stops the device screen from dimming; nothing here resets it, so the setting stays for
        // later scenes.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        XmlSerializer spaceserializer = new XmlSerializer(typeof(SpaceXML));
        // The same key bytes serve as both the DES key and the IV, matching the encryptor in
        // XmlScript. A change must be made on both sides, or deserialization fails on the garbled
        // stream.
        string key1 = "CHANGEME";
        DESCryptoServiceProvider des1 = new DESCryptoServiceProvider();
        des1.Key = Encoding.ASCII.GetBytes(key1);
        des1.IV = Encoding.ASCII.GetBytes(key1);
        ICryptoTransform desdecrypt1 = des1.CreateDecryptor();
        // Desktop builds read the save from the game data folder, Android from the persistent data
        // folder; XmlScript uses the same split wherever it writes Space.rs and Planet.rs.
        if (Application.platform != RuntimePlatform.Android)
        {
            using (var stream = new FileStream(Application.dataPath + "/Space.rs", FileMode.Open, FileAccess.Read))
            using (var cs = new CryptoStream(stream, desdecrypt1, CryptoStreamMode.Read))
                spacexml = spaceserializer.Deserialize(cs) as SpaceXML;
        }
        else
            using (var stream = new FileStream(Application.persistentDataPath + "/Space.rs", FileMode.Open, FileAccess.Read))
            using (var cs = new CryptoStream(stream, desdecrypt1, CryptoStreamMode.Read))
                spacexml = spaceserializer.Deserialize(cs) as SpaceXML;
        // lastplanet is the planet being left, because XmlScript.Flight moves currentplanet into
        // it before saving. Example: ground[lastplanet] = 0 gives groundid 1 and loads
        // OnPlanet/ground1.
        groundid = spacexml.ground[spacexml.lastplanet] + 1;
        ground.sprite = Resources.Load<Sprite>("OnPlanet/ground" + groundid);
        // Ground and mountains share the planet's RGB tint at full opacity; clouds and sky keep
        // their sprite colours.
        ground.color = new Color(spacexml.pcolorsR[spacexml.lastplanet], spacexml.pcolorsG[spacexml.lastplanet], spacexml.pcolorsB[spacexml.lastplanet], 1);
        mountainsid = spacexml.mountains[spacexml.lastplanet] + 1;
        mountains.sprite = Resources.Load<Sprite>("OnPlanet/mountains" + mountainsid);
        mountains.color = new Color(spacexml.pcolorsR[spacexml.lastplanet], spacexml.pcolorsG[spacexml.lastplanet], spacexml.pcolorsB[spacexml.lastplanet], 1);
        cloudsid = spacexml.clouds[spacexml.lastplanet] + 1;
        clouds.sprite = Resources.Load<Sprite>("OnPlanet/clouds" + cloudsid);
        // Both cloud layers get the same sprite.
        clouds2.sprite = Resources.Load<Sprite>("OnPlanet/clouds" + cloudsid);
        skyid = spacexml.sky[spacexml.lastplanet] + 1;
        sky.sprite = Resources.Load<Sprite>("OnPlanet/sky" + skyid);
        XmlSerializer planetserializer = new XmlSerializer(typeof(PlanetXML));
        string key = "CHANGEME";
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Encoding.ASCII.GetBytes(key);
        des.IV = Encoding.ASCII.GetBytes(key);
        ICryptoTransform desdecrypt = des.CreateDecryptor();
        if (Application.platform != RuntimePlatform.Android)
        {
            using (var stream = new FileStream(Application.dataPath + "/Planet.rs", FileMode.Open, FileAccess.Read))
            using (var cs = new CryptoStream(stream, desdecrypt, CryptoStreamMode.Read))
                planetxml = planetserializer.Deserialize(cs) as PlanetXML;
        }
        else
            using (var stream = new FileStream(Application.persistentDataPath + "/Planet.rs", FileMode.Open, FileAccess.Read))
            using (var cs = new CryptoStream(stream, desdecrypt, CryptoStreamMode.Read))
                planetxml = planetserializer.Deserialize(cs) as PlanetXML;

        // Any hyper value above zero shows the hyperdrive sprite. Each count turns on that many
        // sprites from the start of its array, so a count must not exceed its array's length.
        if (planetxml.shiphyper > 0)
            hyper.enabled = true;
        for (i = 0; i < planetxml.shipengine; i++)
            engines[i].enabled = true;
        for (i = 0; i < planetxml.shipcargo; i++)
            boxes[i].enabled = true;
        // Only the first two tank sprites can appear; a tank count of 5 still enables only
        // tanks[0] and tanks[1].
        for (i = 0; i < planetxml.shiptank; i++)
            if (i < 2)
                tanks[i].enabled = true;
        // The launch runs as a coroutine, so Start returns and the scene keeps rendering while it
        // plays.
        StartCoroutine(SStart());
    }
    IEnumerator SStart()
    {
        // Waits one second, then holds each frame until the start sound ends before the servo
        // sound begins.
        yield return wait;
        astart.Play();
        while (astart.isPlaying)
            yield return null;
        aservo.Play();
        // Total angle turned so far; the engines turn at 45 degrees per second until they reach 80
        // degrees in all.
        float currentAngle = 0;
        while (true)
        {
            float step = 45 * Time.deltaTime;
            // On the frame that would pass 80, the step is cut to the remainder. Example at 60
            // fps: step is 0.75, and after 106 frames currentAngle is 79.5, so the last step is
            // 0.5. Engines 1 and 4 then turn by a random amount between -9.5 and 0.5, so their
            // final angles differ from engines 2 and 3.
            if (currentAngle + step > 80)
            {
                step = 80 - currentAngle;
                engine1.Rotate(Vector3.forward, Random.Range(step - 10, step));
                engine2.Rotate(Vector3.forward, step);
                engine3.Rotate(Vector3.forward, step);
                engine4.Rotate(Vector3.forward, Random.Range(step - 10, step));
                break;
            }
            currentAngle += step;
            engine1.Rotate(Vector3.forward, step);
            engine2.Rotate(Vector3.forward, step);
            engine3.Rotate(Vector3.forward, step);
            engine4.Rotate(Vector3.forward, step);
            yield return null;
        }
        // The effects follow the engine count: e1fire and sand2 always play, e2fire from 2
        // engines, e3fire and sand1 from 3, and e4fire from 4.
        aengine.Play();
        if (planetxml.shipengine > 2)
            sand1.Play();
        sand2.Play();
        e1fire.Play();
        if (planetxml.shipengine > 1)
            e2fire.Play();
        if (planetxml.shipengine > 2)
            e3fire.Play();
        if (planetxml.shipengine > 3)
            e4fire.Play();
        yield return wait;
        // Each frame's step is 0.3 / (9 - y) * 2 * timeScale, so the ship speeds up as it nears y
        // = 9. At y = 0 it moves about 0.067 units per frame, and at y = 8 it moves 0.6. The step
        // is per frame, not per second. MoveTowards stops the ship exactly at (9, 9), which ends
        // the loop. A ship already at y 9 or above skips the climb.
        while (ship.position.y < 9)
        {
            ship.position = Vector3.MoveTowards(ship.position, new Vector3(9, 9, ship.position.z), 0.3f / (ship.position.y - 9) * -1 * Time.timeScale * 2);
            // Tilts the ship by 2 degrees per second while it climbs.
            ship.Rotate(Vector3.back, 2 * Time.deltaTime);
            yield return null;
        }
        aengine.Stop();
        // Loads scene index 3 with Scene set to 6; XmlScript.Flight loads the same index with 2 or
        // 5.
        PlayerPrefs.SetInt("Scene", 6);
        SceneManager.LoadScene(3);
    }
}
