/*
 * Randomizes a space backdrop once when the object starts: the nebula, sun and two star renderers
 * each get a random sprite from their matching pool, and each of the three planets also gets a
 * random light tint, a fixed half scale and a random shadow sized to the planet sprite's height.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainPlanets : MonoBehaviour {

	/// <summary>
	/// Each pool must hold at least one sprite. The int overload of Random.Range excludes its upper
	/// bound, so indices fall in 0 to Length - 1, but Random.Range(0, 0) returns 0 and indexing an
	/// empty array throws.
	/// </summary>
	public Sprite[] nebulas;
	public Sprite[] suns;
	public Sprite[] stars;
	public Sprite[] bigstars;
	public Sprite[] planets;
	public Sprite[] shadows;

	public SpriteRenderer Nebula;
	public SpriteRenderer Sun;
	public SpriteRenderer Star;
	public SpriteRenderer Bigstar;

	public SpriteRenderer Planet1;
	public SpriteRenderer Planet2;
	public SpriteRenderer Planet3;

	public SpriteRenderer Shadow1;
	public SpriteRenderer Shadow2;
	public SpriteRenderer Shadow3;
	
	void Start () {
		Nebula.sprite = nebulas[Random.Range(0, nebulas.Length)];
		Sun.sprite = suns[Random.Range(0, suns.Length)];
		Star.sprite = stars[Random.Range(0, stars.Length)];
		Bigstar.sprite = bigstars[Random.Range(0, bigstars.Length)];

		Planet1.sprite = planets[Random.Range(0, planets.Length)];
		// Each channel is drawn between 0.501 and 0.999 with alpha 1, so the tint never darkens
		// any channel below about half.
		Planet1.color = new Color (Random.Range(0.501f, 0.999f), Random.Range(0.501f, 0.999f), Random.Range(0.501f, 0.999f), 1.0f);
		Planet1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Shadow1.sprite = shadows[Random.Range(0, shadows.Length)];
		// Sprite bounds ignore transform scale, so this ratio matches the shadow sprite's height
		// to the planet sprite's own height. For example, a planet 4 units tall over a shadow 2
		// units tall gives scale (2, 2, 1).
		Shadow1.transform.localScale = new Vector3((Planet1.sprite.bounds.size.y) / (Shadow1.sprite.bounds.size.y), (Planet1.sprite.bounds.size.y) / (Shadow1.sprite.bounds.size.y), 1);

		Planet2.sprite = planets[Random.Range(0, planets.Length)];
		Planet2.color = new Color (Random.Range(0.501f, 0.999f), Random.Range(0.501f, 0.999f), Random.Range(0.501f, 0.999f), 1.0f);
		Planet2.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Shadow2.sprite = shadows[Random.Range(0, shadows.Length)];
		Shadow2.transform.localScale = new Vector3((Planet2.sprite.bounds.size.y) / (Shadow2.sprite.bounds.size.y), (Planet2.sprite.bounds.size.y) / (Shadow2.sprite.bounds.size.y), 1);

		Planet3.sprite = planets[Random.Range(0, planets.Length)];
		Planet3.color = new Color (Random.Range(0.501f, 0.999f), Random.Range(0.501f, 0.999f), Random.Range(0.501f, 0.999f), 1.0f);
		Planet3.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Shadow3.sprite = shadows[Random.Range(0, shadows.Length)];
		Shadow3.transform.localScale = new Vector3((Planet3.sprite.bounds.size.y) / (Shadow3.sprite.bounds.size.y), (Planet3.sprite.bounds.size.y) / (Shadow3.sprite.bounds.size.y), 1);
	}
	

}
