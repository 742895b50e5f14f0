/*
 * Plays the landing scene. Start reads the saved space and planet state, dresses the scene for the
 * current planet and the ship's fitted parts, then runs the SLanding coroutine. The coroutine
 * fires the engines, lowers the ship to its resting height and folds the engines. It then waits
 * for the landing sound to end and loads the next scene. planetxml's part counts decide which
 * sprites and effects are used.
 */
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShipLanding : MonoBehaviour
{
    public SpaceXML spacexml;
    public PlanetXML planetxml;
    public SpriteRenderer[] engines;
    public SpriteRenderer[] boxes;
    public SpriteRenderer[] tanks;
    public SpriteRenderer ground;
    public SpriteRenderer mountains;
    public SpriteRenderer clouds;
    public SpriteRenderer clouds2;
    public SpriteRenderer sky;
    public SpriteRenderer hyper;
    public AudioSource alanding;
    public AudioSource aengine;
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
    private int groundid;
    private int mountainsid;
    private int cloudsid;
    private int skyid;
    private int i;
    WaitForSeconds wait = new WaitForSeconds(1f);
    void Start()
    {
        // Keeps the screen awake through the animation, which runs without input.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        XmlSerializer deserializer = new XmlSerializer(typeof(SpaceXML));
        string encryptionKey = "CHANGEME";
        // Both save files are DES-encrypted XML, with key and IV taken from the same ASCII string;
        // a missing file throws here and stops Start before the coroutine begins.
        DESCryptoServiceProvider dscp = new DESCryptoServiceProvider();
        dscp.Key = Encoding.ASCII.GetBytes(encryptionKey);
        dscp.IV = Encoding.ASCII.GetBytes(encryptionKey);
        ICryptoTransform ct = dscp.CreateDecryptor();
        // Desktop builds read from beside the game data; Android reads from the persistent data
        // folder.
        if (Application.platform != RuntimePlatform.Android)
        {
            using (FileStream fsread = new FileStream(Application.dataPath + "/Space.rs", FileMode.Open, FileAccess.Read))
            using (CryptoStream cstream = new CryptoStream(fsread, ct, CryptoStreamMode.Read))
                spacexml = deserializer.Deserialize(cstream) as SpaceXML;
        }
        else
        {
            using (FileStream fsread = new FileStream(Application.persistentDataPath + "/Space.rs", FileMode.Open, FileAccess.Read))
            using (CryptoStream cstream = new CryptoStream(fsread, ct, CryptoStreamMode.Read))
                spacexml = deserializer.Deserialize(cstream) as SpaceXML;
        }
        // Saved style indices are zero-based while resource names start at 1; for example, ground
        // index 0 loads OnPlanet/ground1. Ground and mountains share the planet's tint.
        groundid = spacexml.ground[spacexml.currentplanet] + 1;
        ground.sprite = Resources.Load<Sprite>("OnPlanet/ground" + groundid);
        ground.color = new Color(spacexml.pcolorsR[spacexml.currentplanet], spacexml.pcolorsG[spacexml.currentplanet], spacexml.pcolorsB[spacexml.currentplanet], 1);
        mountainsid = spacexml.mountains[spacexml.currentplanet] + 1;
        mountains.sprite = Resources.Load<Sprite>("OnPlanet/mountains" + mountainsid);
        mountains.color = new Color(spacexml.pcolorsR[spacexml.currentplanet], spacexml.pcolorsG[spacexml.currentplanet], spacexml.pcolorsB[spacexml.currentplanet], 1);
        cloudsid = spacexml.clouds[spacexml.currentplanet] + 1;
        clouds.sprite = Resources.Load<Sprite>("OnPlanet/clouds" + cloudsid);
        clouds2.sprite = Resources.Load<Sprite>("OnPlanet/clouds" + cloudsid);
        skyid = spacexml.sky[spacexml.currentplanet] + 1;
        sky.sprite = Resources.Load<Sprite>("OnPlanet/sky" + skyid);
        // The integer Random.Range overload excludes its maximum, so each engine's starting z
        // angle is a whole number from 80 to 99 degrees.
        engine1.rotation = Quaternion.Euler(engine1.rotation.eulerAngles.z, engine1.rotation.eulerAngles.y, Random.Range(80, 100));
        engine2.rotation = Quaternion.Euler(engine2.rotation.eulerAngles.z, engine2.rotation.eulerAngles.y, Random.Range(80, 100));
        engine3.rotation = Quaternion.Euler(engine3.rotation.eulerAngles.z, engine3.rotation.eulerAngles.y, Random.Range(80, 100));
        engine4.rotation = Quaternion.Euler(engine4.rotation.eulerAngles.z, engine4.rotation.eulerAngles.y, Random.Range(80, 100));

        XmlSerializer planetdeserializer = new XmlSerializer(typeof(PlanetXML));
        string key = "CHANGEME";
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Encoding.ASCII.GetBytes(key);
        des.IV = Encoding.ASCII.GetBytes(key);
        ICryptoTransform desdecrypt = des.CreateDecryptor();
        if (Application.platform != RuntimePlatform.Android)
        {
            using (FileStream fsread = new FileStream(Application.dataPath + "/Planet.rs", FileMode.Open, FileAccess.Read))
            using (CryptoStream cstream = new CryptoStream(fsread, desdecrypt, CryptoStreamMode.Read))
                planetxml = planetdeserializer.Deserialize(cstream) as PlanetXML;
        }
        else
        {
            using (FileStream fsread = new FileStream(Application.persistentDataPath + "/Planet.rs", FileMode.Open, FileAccess.Read))
            using (CryptoStream cstream = new CryptoStream(fsread, desdecrypt, CryptoStreamMode.Read))
                planetxml = planetdeserializer.Deserialize(cstream) as PlanetXML;
        }
        if (planetxml.shiphyper > 0) { hyper.enabled = true; }
        // The counts index straight into the arrays, so shipengine and shipcargo must not exceed
        // the lengths of engines and boxes; tanks show at most two.
        for (i = 0; i < planetxml.shipengine; i++)
        {
            engines[i].enabled = true;
        }
        for (i = 0; i < planetxml.shipcargo; i++)
        {
            boxes[i].enabled = true;
        }
        for (i = 0; i < planetxml.shiptank; i++)
        {
            if (i < 2) { tanks[i].enabled = true; }
        }
        // Started last, after planetxml is loaded, because the coroutine reads its engine count.
        StartCoroutine(SLanding());

    }
    IEnumerator SLanding()
    {
        bool sandson = true;
        // wait is a single cached one-second delay, reused at both pauses.
        yield return wait;
        aengine.Play();
        e1fire.Play();
        // Engine 1 always fires; each extra fitted engine adds a flame.
        if (planetxml.shipengine > 1) { e2fire.Play(); }
        if (planetxml.shipengine > 2) { e3fire.Play(); }
        if (planetxml.shipengine > 3) { e4fire.Play(); }
        while (ship.position.y > -1.57f)
        {
            // The step per frame is (y + 1.58) / 50 × 2 × timeScale, so the ship slows as it nears
            // -1.57: at y = 3.42 it moves 0.2, and at y = -1.56 only 0.0008. The extra 0.01 keeps
            // the step positive, so MoveTowards reaches -1.57 and the loop ends.
            ship.position = Vector3.MoveTowards(ship.position, new Vector3(ship.position.x, -1.57f, ship.position.z), (((ship.position.y + 1.58f) / 50f) * Time.timeScale) * 2f);
            // sandson starts the dust only once, when the ship first drops below y = 0; sand1
            // needs more than two engines.
            if ((ship.position.y < 0) & (sandson)) { sandson = false; if (planetxml.shipengine > 2) { sand1.Play(); } sand2.Play(); }
            yield return null;
        }
        yield return wait;
        aengine.Stop();
        e1fire.Stop();
        // All four flames are stopped, regardless of how many were started.
        e2fire.Stop();
        e3fire.Stop();
        e4fire.Stop();
        alanding.Play();
        float currentAngle = 0f;
        while (true)
        {
            // Folds the engines 90 degrees at 45 degrees per second, which takes about two
            // seconds.
            float step = 45f * Time.deltaTime;
            if (currentAngle + step > 90f)
            {
                // The last step is trimmed so the middle engines total exactly 90; the outer two
                // get a random 0 to 10 degrees less, leaving a slightly uneven rest pose.
                step = 90f - currentAngle;
                engine1.Rotate(Vector3.back, Random.Range(step - 10f, step));
                engine2.Rotate(Vector3.back, step);
                engine3.Rotate(Vector3.back, step);
                engine4.Rotate(Vector3.back, Random.Range(step - 10f, step));
                break;
            }
            currentAngle += step;
            engine1.Rotate(Vector3.back, step);
            engine2.Rotate(Vector3.back, step);
            engine3.Rotate(Vector3.back, step);
            engine4.Rotate(Vector3.back, step);
            yield return null;
        }

        // The scene change waits for the landing sound to finish.
        while (alanding.isPlaying)
        {
            yield return null;
        }
        // Records 2 under the Scene key before loading build index 3.
        PlayerPrefs.SetInt("Scene", 2);
        SceneManager.LoadScene(3);
    }
}
