/// <summary>
/// Keyboard test driver for a Catapult: H toggles firing at the target once per second, T cycles
/// through three patterns, and J fires a single shot.
/// </summary>
public class TI_Catapult : TI_TestBase
{
    public Catapult catapult;
	public float offsetX;
	bool shotStart;
	int type;
	float timer;
	public UnityEngine.GameObject target;

	void Update(){

		if(shotStart){
			timer += UnityEngine.Time.deltaTime;
			// The timer resets to zero instead of subtracting the second, so the interval is
			// slightly over one second.
			if(timer > 1.0f){
				timer = 0;
				switch(type){
					// Pattern 0 adds a shot offsetX to the left, pattern 1 adds one to the right,
					// and pattern 2 fires only at the target.
					case 0:
					catapult.Fire(target.gameObject.transform.position);
					catapult.Fire((UnityEngine.Vector2)target.gameObject.transform.position + UnityEngine.Vector2.left*offsetX);
					break;
					case 1:
					catapult.Fire(target.gameObject.transform.position);
					catapult.Fire((UnityEngine.Vector2)target.gameObject.transform.position + UnityEngine.Vector2.right*offsetX);
					break;
					case 2:
					catapult.Fire(target.gameObject.transform.position);
					break;
				}
			}
		}

		if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.T))
		{
			type++;
			if(type>2){
				type=0;
			}
		}

		if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.J))
		{
			catapult.Fire(target.gameObject.transform.position);
		}

		if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.H))
		{
			shotStart = !shotStart;
		}

	}

	void OnGUI(){
		UnityEngine.GUILayout.Label("J: 発射");
	}

}
