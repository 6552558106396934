/*
 * Counts hits on a breakable box: each assignment to Hit plays a sound, and below Rigid swaps the
 * sprite with particles, while reaching Rigid clears its grid cell, decrements the level's wood
 * block count and destroys the box.
 */
using UnityEngine;

public class BreakBox : MonoBehaviour {

	public int Rigid;
	public Sprite[] BoxState;
	private int hit;
	public GridManager grimanager;
	public LevelManager levelmanager;

	public GridManager.XY myXY;

	public ParticleSystem ParticleBreak;

	public int Hit
	{
		get{ 
			return this.hit;
		}

		set
		{
			hit = value;
			SoundManager.PlaySound ("rockbreak");

			if (hit < Rigid) 
			{
				Instantiate (ParticleBreak, transform.position, Quaternion.identity);
				// With Rigid 3, hits 1 and 2 show BoxState[0] and BoxState[1], so BoxState needs
				// Rigid-1 sprites.
				GetComponent<SpriteRenderer> ().sprite = BoxState [hit-1];


			}


			if (hit == Rigid) 
			{

				// Resets the box's cell in both grid arrays before destroying the object.
				grimanager.MapLevel [myXY.X, myXY.Y] = 1;
				grimanager.Grid [myXY.X, myXY.Y] = new GridManager.Tile ();
				Instantiate (ParticleBreak, transform.position, Quaternion.identity);
				levelmanager.WoodBlockCountDown--;
				Destroy (gameObject);

			}

		}
	}
	// Use this for initialization
	void Start () {
		hit = 0;
	}
}
