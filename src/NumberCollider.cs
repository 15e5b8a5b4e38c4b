using UnityEngine;

public class NumberCollider : MonoBehaviour {
	public GameObject Ball;
	public GameObject DummyBall;
	public bool NumberShow;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the ball. The dummy shown sits 200 units further along z, at the dummy's own
		// height.
		this.transform.position = Ball.transform.position;
		if(NumberShow){
			DummyBall.transform.position = new Vector3(this.transform.position.x, DummyBall.transform.position.y, this.transform.position.z + 200);
			DummyBall.SetActive(true);
		}else{
			DummyBall.SetActive(false);
		}
	}
}
