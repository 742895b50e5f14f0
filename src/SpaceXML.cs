/*
 * The star system save (Space.rs): one value per planet in each array, as SpaceMap makes them.
 */
public class SpaceXML
{
	public int[] planetsid;		// спрайт планеты
	public bool[] atmos;		// атмосфера
	public float[] radiuses;	// радиус, тыс.км.
	public float[] tostars;		// до звезды, тыс.км.
	public float[] periods;		// период вращения, ч.
	public float[] pcolorsR;
	public float[] pcolorsG;
	public float[] pcolorsB;
	public float[] planetsizes;
	public float[] suncolors;	// R, G, B
	public float[] pointsz;		// поворот планеты на карте
	public float[] silas;		// сила тяжести, g
	public int nebulaid;
	public int bigstarsid;
	public int starsid;
	public int day;
	public string[] pnames;
	public string sname;
	public int[] ground;		// спрайты поверхности
	public int[] mountains;
	public int[] sky;
	public int[] clouds;
	public int[] nightsky;
	public float[] percents;	// планета исследована на, %
	public int currentplanet;
	public int lastplanet;
}
