/*
 * Keeps the galaxy map and the ship data on disk as DES-encrypted XML. Space.rs holds the
 * star-system state mirrored from the SpaceMap on the same object; Planet.rs holds the PlanetXML
 * ship data. SaveParams and LoadParams copy the map fields between SpaceMap and spacexml, and
 * LoadParams then has the map redraw. Flight records a jump, saves and switches scene, while
 * SaveParams2 and LoadParams2 move planetxml to and from its file without touching other
 * components. Awake must run first, since it builds the serializers and the empty data objects
 * every method uses.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SceneManagement;

public class XmlScript : MonoBehaviour
{
    public SpaceMap spacemap;
    public XmlSerializer xml;
    public XmlSerializer xml2;
    public SpaceXML spacexml;
    public PlanetXML planetxml;

    void Awake()
    {
        // The serializers are made once and reused. spacexml and planetxml start empty, so saving
        // before loading or filling them writes default values.
        xml = new XmlSerializer(typeof(SpaceXML));
        spacexml = new SpaceXML();
        spacemap = gameObject.GetComponent<SpaceMap>();
        xml2 = new XmlSerializer(typeof(PlanetXML));
        planetxml = new PlanetXML();
    }
    public void SaveParams()
    {
        // Copies every map field except lastplanet, which keeps whatever value LoadParams or
        // Flight last set.
        spacexml.planetsid = spacemap.planetsid;
        spacexml.atmos = spacemap.atmos;
        spacexml.radiuses = spacemap.radiuses;
        spacexml.tostars = spacemap.tostars;
        spacexml.periods = spacemap.periods;
        spacexml.pcolorsR = spacemap.pcolorsR;
        spacexml.pcolorsG = spacemap.pcolorsG;
        spacexml.pcolorsB = spacemap.pcolorsB;
        spacexml.planetsizes = spacemap.planetsizes;
        spacexml.suncolors = spacemap.suncolors;
        spacexml.pointsz = spacemap.pointsz;
        spacexml.silas = spacemap.silas;
        spacexml.nebulaid = spacemap.nebulaid;
        spacexml.bigstarsid = spacemap.bigstarsid;
        spacexml.starsid = spacemap.starsid;
        spacexml.day = spacemap.day;
        spacexml.pnames = spacemap.pnames;
        spacexml.sname = spacemap.sname;
        spacexml.ground = spacemap.ground;
        spacexml.mountains = spacemap.mountains;
        spacexml.sky = spacemap.sky;
        spacexml.clouds = spacemap.clouds;
        spacexml.nightsky = spacemap.nightsky;
        spacexml.percents = spacemap.percents;
        spacexml.currentplanet = spacemap.currentplanet;
        // Key and IV come from the same bytes, and they must match the ones that ShipStart and the
        // load methods decrypt with.
        string key = "CHANGEME";
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Encoding.ASCII.GetBytes(key);
        des.IV = Encoding.ASCII.GetBytes(key);
        ICryptoTransform desencrypt = des.CreateEncryptor();
        if (Application.platform != RuntimePlatform.Android)
        {
            // FileMode.Create replaces any older save. Closing the CryptoStream writes the final
            // padded block, and the outer using then closes the file.
            using (var stream = new FileStream(Application.dataPath + "/Space.rs", FileMode.Create, FileAccess.Write))
            using (var cs = new CryptoStream(stream, desencrypt, CryptoStreamMode.Write))
                xml.Serialize(cs, spacexml);
        }
        else
            using (var stream = new FileStream(Application.persistentDataPath + "/Space.rs", FileMode.Create, FileAccess.Write))
            using (var cs = new CryptoStream(stream, desencrypt, CryptoStreamMode.Write))
                xml.Serialize(cs, spacexml);
    }
    /// <summary>
    /// Reads Space.rs, which must already exist because FileMode.Open throws when it is absent. It
    /// then pushes every field, lastplanet included, into SpaceMap.
    /// </summary>
    public void LoadParams()
    {
        string key = "CHANGEME";
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Encoding.ASCII.GetBytes(key);
        des.IV = Encoding.ASCII.GetBytes(key);
        ICryptoTransform desdecrypt = des.CreateDecryptor();
        if (Application.platform != RuntimePlatform.Android)
        {
            using (var stream = new FileStream(Application.dataPath + "/Space.rs", FileMode.Open, FileAccess.Read))
            using (var cs = new CryptoStream(stream, desdecrypt, CryptoStreamMode.Read))
                spacexml = xml.Deserialize(cs) as SpaceXML;
        }
        else
            using (var stream = new FileStream(Application.persistentDataPath + "/Space.rs", FileMode.Open, FileAccess.Read))
            using (var cs = new CryptoStream(stream, desdecrypt, CryptoStreamMode.Read))
                spacexml = xml.Deserialize(cs) as SpaceXML;
        spacemap.planetsid = spacexml.planetsid;
        spacemap.atmos = spacexml.atmos;
        spacemap.radiuses = spacexml.radiuses;
        spacemap.tostars = spacexml.tostars;
        spacemap.periods = spacexml.periods;
        spacemap.pcolorsR = spacexml.pcolorsR;
        spacemap.pcolorsG = spacexml.pcolorsG;
        spacemap.pcolorsB = spacexml.pcolorsB;
        spacemap.planetsizes = spacexml.planetsizes;
        spacemap.suncolors = spacexml.suncolors;
        spacemap.pointsz = spacexml.pointsz;
        spacemap.silas = spacexml.silas;
        spacemap.nebulaid = spacexml.nebulaid;
        spacemap.bigstarsid = spacexml.bigstarsid;
        spacemap.starsid = spacexml.starsid;
        spacemap.day = spacexml.day;
        spacemap.pnames = spacexml.pnames;
        spacemap.sname = spacexml.sname;
        spacemap.ground = spacexml.ground;
        spacemap.mountains = spacexml.mountains;
        spacemap.sky = spacexml.sky;
        spacemap.clouds = spacexml.clouds;
        spacemap.nightsky = spacexml.nightsky;
        spacemap.currentplanet = spacexml.currentplanet;
        spacemap.lastplanet = spacexml.lastplanet;
        spacemap.percents = spacexml.percents;
        // Runs only after all fields are copied, so the map is rebuilt from a complete state.
        spacemap.ApplyMap();        
    }
    public void Flight(int planet)
    {
        // The planet being left becomes lastplanet, which ShipStart reads to draw its surface.
        // spacexml is saved as it stands, without first copying from SpaceMap.
        spacexml.lastplanet = spacexml.currentplanet;
        spacexml.currentplanet = planet;
        string key = "CHANGEME";
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Encoding.ASCII.GetBytes(key);
        des.IV = Encoding.ASCII.GetBytes(key);
        ICryptoTransform desencrypt = des.CreateEncryptor();
        if (Application.platform != RuntimePlatform.Android)
        {
            using (var stream = new FileStream(Application.dataPath + "/Space.rs", FileMode.Create, FileAccess.Write))
            using (var cs = new CryptoStream(stream, desencrypt, CryptoStreamMode.Write))
                xml.Serialize(cs, spacexml);
        }
        else
            using (var stream = new FileStream(Application.persistentDataPath + "/Space.rs", FileMode.Create, FileAccess.Write))
            using (var cs = new CryptoStream(stream, desencrypt, CryptoStreamMode.Write))
                xml.Serialize(cs, spacexml);
        // Choosing the current planet again sets Scene 2, and any other target sets Scene 5; both
        // load scene index 3. Example: with currentplanet 4, Flight(4) leaves lastplanet and
        // currentplanet both at 4, which gives Scene 2.
        if (spacexml.lastplanet == spacexml.currentplanet)
        {
            PlayerPrefs.SetInt("Scene", 2);
            SceneManager.LoadScene(3);
        }
        else
        {
            PlayerPrefs.SetInt("Scene", 5);
            SceneManager.LoadScene(3);
        }
    }
    /// <summary>
    /// Writes planetxml as it is, so callers must fill its fields first. ShipStart reads the ship
    /// part counts from this file.
    /// </summary>
    public void SaveParams2()
    {
        string key = "CHANGEME";
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Encoding.ASCII.GetBytes(key);
        des.IV = Encoding.ASCII.GetBytes(key);
        ICryptoTransform desencrypt = des.CreateEncryptor();
        if (Application.platform != RuntimePlatform.Android)
        {
            using (var stream = new FileStream(Application.dataPath + "/Planet.rs", FileMode.Create, FileAccess.Write))
            using (var cs = new CryptoStream(stream, desencrypt, CryptoStreamMode.Write))
                xml2.Serialize(cs, planetxml);
        }
        else
            using (var stream = new FileStream(Application.persistentDataPath + "/Planet.rs", FileMode.Create, FileAccess.Write))
            using (var cs = new CryptoStream(stream, desencrypt, CryptoStreamMode.Write))
                xml2.Serialize(cs, planetxml);
    }
    /// <summary>
    /// Only replaces planetxml and updates no component, so callers read the loaded values from
    /// planetxml afterwards.
    /// </summary>
    public void LoadParams2()
    {
        string key = "CHANGEME";
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Encoding.ASCII.GetBytes(key);
        des.IV = Encoding.ASCII.GetBytes(key);
        ICryptoTransform desdecrypt = des.CreateDecryptor();
        if (Application.platform != RuntimePlatform.Android)
        {
            using (var stream = new FileStream(Application.dataPath + "/Planet.rs", FileMode.Open, FileAccess.Read))
            using (var cs = new CryptoStream(stream, desdecrypt, CryptoStreamMode.Read))
                planetxml = xml2.Deserialize(cs) as PlanetXML;
        }
        else
            using (var stream = new FileStream(Application.persistentDataPath + "/Planet.rs", FileMode.Open, FileAccess.Read))
            using (var cs = new CryptoStream(stream, desdecrypt, CryptoStreamMode.Read))
                planetxml = xml2.Deserialize(cs) as PlanetXML;
    }
}
