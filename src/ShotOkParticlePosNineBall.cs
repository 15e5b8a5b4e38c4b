/*
 * Each frame, moves this particle object onto TargetObj while a shot is allowed for the side that
 * EffecType selects, and otherwise parks it at y -100; the shot flag, rule state, CPU mode and
 * current player all come from GM.
 */
using UnityEngine;

public class ShotOkParticlePosNineBall : MonoBehaviour {

	public GameMaster GM;
	public GameObject TargetObj;
	private ParticleSystem ThisParticle;

	/// <summary>
	/// 0 shows the marker for any player when CPU mode is off and for every player except 2 when it
	/// is on; 1 shows it only for player 2 in CPU mode, so the two types never show together.
	/// </summary>
	public int EffecType;
	
	// Use this for initialization
	void Start () {
		ThisParticle = gameObject.GetComponent<ParticleSystem>();	

		switch(EffecType){
			case 0:
			break;
			
			case 1:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch(EffecType){
			case 0:
				if(GM.ShotFlg == false){
					// Parking at y -100 instead of deactivating keeps Update running, so the
					// marker can return on the next frame.
					this.transform.position = new Vector3(0,-100,0);
				}else if(GM.ShotFlg == true){
					
					
					// Shown only while GameState is 1 and ProductionFlg is false; any other rule
					// state parks it.
					if(GM.NineBallRules.GameState == 1 && GM.NineBallRules.ProductionFlg == false){
						// With CPU mode off every player qualifies; with it on, player 2 is left
						// out, which is exactly the case 1 branch handles.
						if(GM.CPUModeFlg == false || (GM.CPUModeFlg == true && GM.CurrentPlayer != 2 )){
								this.transform.position = TargetObj.transform.position;
						}else{
							this.transform.position = new Vector3(0,-100,0);
						}	
					}else{
						this.transform.position = new Vector3(0,-100,0);
					}	
				}
			break;

			case 1:
				if(GM.ShotFlg == false){
					this.transform.position = new Vector3(0,-100,0);
				}else if(GM.ShotFlg == true){
						
					if(GM.NineBallRules.GameState == 1 && GM.NineBallRules.ProductionFlg == false){
						if(GM.CPUModeFlg == true && GM.CurrentPlayer == 2 ){
							this.transform.position = TargetObj.transform.position;
						}else{
							this.transform.position = new Vector3(0,-100,0);
						}	
					}else{
						this.transform.position = new Vector3(0,-100,0);
					}	
				}
			break;
		}
	}
}
