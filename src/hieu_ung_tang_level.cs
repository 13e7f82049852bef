/*
 * Spawns copies of one prefab around the edges of a sprite in timed bursts. Each burst places a
 * random number of pairs on the top and bottom edges, each pair sharing a random x, then a fresh
 * random number of pairs on the left and right edges, each sharing a random y, all parented to
 * sprite_tang_level. A float timer triggers each burst, and spawned copies are not removed here.
 */
using UnityEngine;

public class hieu_ung_tang_level : MonoBehaviour
{

	public int min_prefab;
	public int max_prefab;
	public float top;
	public float left;
	public float right;
	public float bottom;
	public GameObject hieu_ung;
	public GameObject sprite_tang_level;
	private int so_luong_prefab;
	private float time;

	void Start ()
	{
		// Runs once before the first Update, so the entry is added only once and not on each
		// burst.
		ListAudio.numsound.Add ("9");
	}

	void Update ()
	{
		if (this.time == 0f) {
			for (int i = 0; i < 2; i++) {
				// The integer form of Random.Range excludes the maximum: with min_prefab 3 and
				// max_prefab 6 a pass spawns 3 to 5 pairs, and equal values give exactly
				// min_prefab.
				this.so_luong_prefab = UnityEngine.Random.Range (this.min_prefab, this.max_prefab);
				for (int j = 0; j < this.so_luong_prefab; j++) {
					if (i == 0) {
						float num = UnityEngine.Random.Range (this.left, this.right);
						GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate (this.hieu_ung, new Vector3 (num, this.top, 0f), Quaternion.identity);
						GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate (this.hieu_ung, new Vector3 (num, this.bottom, 0f), Quaternion.identity);
						gameObject.transform.parent = this.sprite_tang_level.transform;
						gameObject2.transform.parent = this.sprite_tang_level.transform;
						// Instantiate placed the copy in world space; after parenting,
						// localPosition places it again relative to sprite_tang_level, so the edge
						// fields are in the parent's local units.
						gameObject.transform.localPosition = new Vector3 (num, this.top, 0f);
						gameObject2.transform.localPosition = new Vector3 (num, this.bottom, 0f);
					}
					if (i == 1) {
						float num2 = UnityEngine.Random.Range (this.bottom, this.top);
						GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate (this.hieu_ung, new Vector3 (this.left, num2, 0f), Quaternion.identity);
						GameObject gameObject4 = (GameObject)UnityEngine.Object.Instantiate (this.hieu_ung, new Vector3 (this.right, num2, 0f), Quaternion.identity);
						gameObject3.transform.parent = this.sprite_tang_level.transform;
						gameObject4.transform.parent = this.sprite_tang_level.transform;
						gameObject3.transform.localPosition = new Vector3 (this.left, num2, 0f);
						gameObject4.transform.localPosition = new Vector3 (this.right, num2, 0f);
					}
				}
			}
		}
		// time starts at 0, so the first frame spawns; it then climbs to 1, resets to 0 on the
		// next frame, and the frame after that spawns again, so bursts come a little over a second
		// apart.
		if (this.time < 1f) {
			this.time += Time.deltaTime;
		} else {
			this.time = 0f;
		}
	}
}
