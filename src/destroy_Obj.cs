using UnityEngine;

public class destroy_Obj : MonoBehaviour {
	private	float	time;
	// Use this for initialization
	void Start () {
			time =0;

		}
	
	// Update is called once per frame
	void Update () {
			// Time.deltaTime is scaled, so destruction follows four seconds of game time.
			time += Time.deltaTime;

		if(time >= 4)
			{
				Object.Destroy(gameObject);
			}
	}
	}
