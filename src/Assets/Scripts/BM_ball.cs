/*
 * Drives the shuttle: it detects hits, net contact and landings, decides who wins each rally, and
 * runs the visual and sound effects. Hits by the AI go to system.player.shootBall. A landing calls
 * dropGround, which sets whoGetScore and starts _reset. _reset adds the point, waits, resets the
 * turn flags and serve position, and sends the AI back through standby. While the ball is
 * kinematic it hovers at ballResetPos waiting for a serve. Once it is released it flies under
 * physics with a ground shadow under it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BM_ball : MonoBehaviour {
	//大呼叫
	public BM_system system;
	
	public Transform shadow;			
	
	//非API
	private float leftTime=0;

	public Color colorF;
	public Color frizzColor;
	private float floatTime;
	//音效系統------------
	public AudioClip[] audioClips;
	public AudioSource audioSource;
	//顏色changing
	private float colorChangeTime;
	public GameObject flash;
	private bool lastState;
	//..............指針
	public GameObject help;
	
	public virtual void OnTriggerEnter (Collider other){
		if(!data.badminton.touchGround && !data.Game.over){
			switch(other.tag){
				case "NPC":
					playHitSound();
					system.player.shootBall(transform);
					break;
				case "Net":
					hitNet(other);
					break;
			}
		}
	}
	
	public virtual void OnCollisionEnter (Collision other) {
		switch(other.gameObject.layer){
			case 11:
				// Counts only the first contact with layer 11, and only when roundTime is more
				// than 0.1 ahead of shootTime.
				if(!data.badminton.touchGround  && data.badminton.roundTime - data.badminton.shootTime>0.1f ){
					data.badminton.touchGround =true;
					dropGround(other.gameObject);
				}
				break;
		}
	}
	
	//使用Update();
	public virtual void Update () {
		if(!data.Game.over && !data.Game.pause){
			if(rigidbody.isKinematic ){
				// While the ball waits to be served, it bobs 0.1 above and below ballResetPos.y
				// and spins 90 degrees per second.
				floatTime+=3*Time.deltaTime;
				Vector3 pos=transform.position;
				pos.y=data.badminton.ballResetPos.y  +.1f*Mathf.Sin(floatTime);
				transform.position=pos;
				Vector3 angles=transform.localEulerAngles;
				angles.z=Time.time*90;
				transform.localEulerAngles=angles;
			}else{
				shadow.position=new Vector3(transform.position.x,0,transform.position.z);
				if(!data.badminton.touchGround)
					transform.LookAt(transform.position +rigidbody.velocity );
			}
			// Starts every frame, but _flash does nothing unless the side of the net has changed.
			StartCoroutine(_flash(transform.position.z<0));
		}
	}
	
	//................音效部份
	public virtual void playHitSound () {
		// Random.Range with ints leaves out the top value, so only clips 0 and 1 are used.
		audioSource.clip = audioClips[Random.Range(0,2)];
		audioSource.Play();
	}
	//................碰撞計算
	//打中網
	public virtual void hitNet (Collider other) {
		other.animation.Stop();
		if(!rigidbody.isKinematic){
			// The net takes away 40% of the speed.
			rigidbody.velocity=rigidbody.velocity*0.6f;
			//判斷是通過還是撞到網
			if(transform.position.y<1.5f && !rigidbody.isKinematic){
				// Below height 1.5 the shuttle is bounced back at z speed 3. A shuttle moving
				// toward negative z, or not moving in z, gets +3; one moving toward positive z
				// gets -3.
				float speed=(rigidbody.velocity.z<=0?3:-3);
				Vector3 velocity=rigidbody.velocity;
				velocity.z=speed;
				rigidbody.velocity=velocity;
				other.animation.Play("stop");
			}else other.animation.Play("pass");
				
			audioSource.clip = audioClips[3];
			audioSource.Play();
		}
	}
	//落地
	public virtual void dropGround (GameObject other) {
		//是否擊出界
		bool niceShot=data.badminton.isNiceShot(transform);
		Color hitColor=Color.blue;
		
		if(other){
			switch(other.tag){
				case "Area":
					// Scoring rule: a landing on the side opposite the last hitter scores for that
					// hitter, unless isNiceShot fails. Then the point goes the other way and the
					// floor flashes red. A landing on the hitter's own side loses the point. For
					// example, whoGetScore is 1 and the ball lands at z = 2 with a nice shot:
					// whoGetScore stays 1.
					if(data.badminton.whoGetScore>0){
						if(transform.position.z<0) data.badminton.whoGetScore =-1;
						else{
							if(!niceShot){
								hitColor=Color.red;
								data.badminton.whoGetScore =-1;
							}
							else data.badminton.whoGetScore =1;
							
						}
					}else{
						if(transform.position.z >0) data.badminton.whoGetScore =1;
						else{
							if(!niceShot){
								hitColor=Color.red;
								data.badminton.whoGetScore =1;
							}
							else data.badminton.whoGetScore =-1;
						}
					}
					break;
				case "OutZone":
					// Landing out of the court gives the point against the side set by myTurns,
					// shown in white.
					data.badminton.whoGetScore =data.badminton.myTurns?1:-1;
					hitColor=Color.white;
					break;
			}
			StartCoroutine(_color_Lerp(((MeshRenderer)other.GetComponent(typeof(MeshRenderer))).material,hitColor));
			audioSource.clip = audioClips[2];
			audioSource.Play();
		}
		// Starts even when other is null, so the rally still ends.
		StartCoroutine(_reset(false));
	}
	//...............................
	public virtual IEnumerator _color_Lerp (Material mr,Color toColor){
		// A newer call changes colorChangeTime and stops an older fade.
		colorChangeTime=Time.time;
		yield return null;
		Color fromColor=mr.color;
		float keepTime=colorChangeTime;
		float time=0;
		
		while(time<1 && keepTime==colorChangeTime){
			yield return null;
			time+=Time.deltaTime;
			// The tint starts at toColor and fades back to the original color over about one
			// second.
			mr.color=Color.Lerp(toColor,fromColor,time);
		}
		mr.color=fromColor;
	}

	public virtual IEnumerator _flash(bool state){	//.................閃光系統
		
		// Flashes only on the frame the shuttle crosses to negative z while flying. The flash
		// grows with speed and shows for 0.06 seconds.
		if(lastState!=state){
			lastState=state;
			if(state && !rigidbody.isKinematic){
				float keepTime=Time.time ;
				flash.transform.LookAt (system.cam.transform );
				Vector3 angles=flash.transform.localEulerAngles;
				angles.z=Random.Range(0,90);
				flash.transform.localEulerAngles=angles;
				flash.transform.localScale= new Vector3(0.28f,0.28f,0.28f)*rigidbody.velocity.magnitude ;
				flash.active =true;
				yield return new WaitForSeconds(0.06f);
				flash.active =false;
			}
		}
	}

	public virtual void _setPos(Vector3 P,Vector3 R){
		// Also stores P as the point the waiting ball hovers around.
		data.badminton.ballResetPos =transform.position =P;
		transform.localEulerAngles =R;
		shadow.position=new Vector3(transform.position.x,0,transform.position.z);
		_hideOther();
	}
	//好人一生平安==============================
	public virtual void _hideOther(){
		flash.active =false;
		_showHelp(false);
	}
	public virtual void _round_reset (){
		// The parity of total rounds picks who starts. For example, roundP 1 and roundN 0 gives 1,
		// which is odd, so myTurns becomes true and whoGetScore becomes -1.
		int nowRound=data.badminton.roundP+ data.badminton.roundN ;
		if(nowRound%2==0){
			data.badminton.myTurns =false;
			data.badminton.whoGetScore =1;
		}else{
			data.badminton.myTurns =true;
			data.badminton.whoGetScore =-1;
		}
		
		StartCoroutine(_reset(true));
	}
	public virtual IEnumerator _reset (bool quick){
		if(!quick){
			if(data.badminton.whoGetScore>0) data.badminton.scoreP ++;
			else if(data.badminton.whoGetScore<0) data.badminton.scoreN ++;
			
			system.scoreboard_upScore();
			// The same scorer twice in a row gets a 1-second pause. A change of scorer gets 2
			// seconds, plus the round message unless compare_score returns true.
			if(data.badminton.lastGetScore ==data.badminton.whoGetScore){
				yield return new WaitForSeconds(1);
			}else{
				if(!system.compare_score())
					system.menu.StartCoroutine(system.menu.roundMessage("c"));	//on round message
				yield return new WaitForSeconds(2);
			}
		}else{
			system.scoreboard_refresh();
		}

		data.badminton.touchGround =false;
		rigidbody.isKinematic =true;	//球停住不飛
		//...........initial valaues
		data.badminton.lastGetScore =data.badminton.whoGetScore ;

		data.badminton.myTurns=data.badminton.whoGetScore>=0;
		// The AI's serve starts at timesMax, so its first hit wraps shootTimes to 1.
		data.badminton.shootTimes=(data.badminton.whoGetScore >=0)?0:state.timesMax ;
		// Parks the ball below the floor unless a serve position is chosen below.
		data.badminton.ballResetPos=new Vector3(0,-1,0);	//回到垃圾桶
		float posX=data.badminton.areaSize.x *.5f;
		float posZ=data.badminton.areaSize.y *.3f;
		if(!data.Game.over && !data.Game.pause){
			if(data.badminton.whoGetScore <0){
				// The serve side switches with the server's score parity. The AI serves from
				// positive z, and the player serves from negative z with the help marker shown.
				if(data.badminton.scoreN%2 >0) data.badminton.ballResetPos =new Vector3(posX,1,posZ);
				else data.badminton.ballResetPos =new Vector3(-posX,1,posZ);
				_showHelp(false);
			}else{
				if(data.badminton.scoreP%2 >0) data.badminton.ballResetPos =new Vector3(-posX,1,-posZ);
				else data.badminton.ballResetPos =new Vector3(posX,1,-posZ);
				_showHelp(true);
			}
			system.player.StartCoroutine(system.player.standby());
		}else system.player.moving();
		
		transform.position=data.badminton.ballResetPos ;	//重置位置
		transform.eulerAngles =new Vector3(78,128,128);		//重置旋轉
		// A parked ball below the floor keeps its shadow on itself, not on the ground.
		shadow.position=data.badminton.ballResetPos.y>=0?
							new Vector3(transform.position.x,0,transform.position.z):
							transform.position;
	}
	//[---------特效部份
	public virtual void _showHelp(bool show){
		if(show){
			help.transform.position =data.badminton.ballResetPos;
			help.active =true;
		}else{
			// Hiding goes through SetActiveRecursively so that children are turned off as well.
			if(help.active ) help.SetActiveRecursively(false);
		}
	}
	
	public virtual void Main(){}
}
