/*
 * Drives the computer opponent in a badminton game: it dresses the player model and racket from a
 * chosen style, walks back to a ready spot, chases the shuttle and returns it. Style values, court
 * size, turn flags and scores are read from and written to the shared data.badminton state. After
 * INI, standby moves the model into place and then starts the moving coroutine. Every call to
 * standby or moving stamps activeTime, so an older moving loop sees the changed stamp and ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BM_AI : MonoBehaviour {
	//存放模型資料
	public Mesh[] modelM;
	public Texture2D[] modelT;
	public Mesh[] racketM;
	public Texture2D[] racketT;
	
	private Transform model;			//self
	private Transform racket;
	private BoxCollider racketCOL;
	
	private Transform target;
	
	private float activeTime;
	private bool followBall = false;
	public AudioClip audioClips;
	private float netHeight = 1.55f;
	private Vector3 shootPower;
	
	public virtual void Start () {
		INI (data.badminton.mode);
	}
	
	/// <summary>
	/// Copies the style at index id into data.badminton.NPC, which every other method reads for
	/// speeds and odds. The transform lookups run only once, while model is still unset. The yaw is
	/// 180 when the object stands on positive z, so it faces the other side.
	/// </summary>
	public virtual void INI (int id) {	//...................
		data.badminton.NPC = data.badminton.style[id];
		//初始化
		if(!model) {
			model=transform.Find("model");
			racket=transform.Find("racket");
			racketCOL=(BoxCollider)racket.GetComponent(typeof(BoxCollider));
		}
		//.................setting model
		((MeshFilter)model.GetComponent(typeof(MeshFilter))).mesh =modelM[data.badminton.NPC.modelMesh];
		model.renderer.material.mainTexture =modelT[data.badminton.NPC.modelTexture];
		model.renderer.material.color =data.badminton.NPC.modelColor;
		
		//............setting racket
		((MeshFilter)racket.GetComponent(typeof(MeshFilter))).mesh =racketM[data.badminton.NPC.racketMesh];
		racket.renderer.material.mainTexture =racketT[data.badminton.NPC.racketTexture];
		
		transform.localEulerAngles =new Vector3(0,transform.position.z>0?180:0,0);
	}
	
	//-------------------------------接球
	public virtual IEnumerator standby () {
			// Changing activeTime here also ends any moving loop that is still running.
			activeTime=Time.time;
			racketCOL.enabled =false;
			
			float time=0f;
			Vector3 firstPos=model.position;
			// lastGetScore below zero sends the model to z = 0.6 × court length instead of its own
			// home position.
			Vector3 gotoPos=data.badminton.lastGetScore>=0?transform.position :new Vector3(0,0,data.badminton.areaSize.y*0.6f);
			racket.localEulerAngles =Vector3.zero;
			
			// Turns returnSpeed into a rate per unit distance, so time reaches 1 after distance /
			// returnSpeed seconds. For example, 6 units at speed 3 takes 2 seconds.
			float speed=data.badminton.NPC.returnSpeed /Vector3.Distance(firstPos,gotoPos);
			while(time<1){
				yield return null;
				time+=speed*Time.deltaTime;
				model.position=Vector3.Lerp(firstPos,gotoPos,time);
				racket.position=model.position+new Vector3(0,1.5f,-0.6f);
			}
			// The racket can only hit once the walk is finished.
			racketCOL.enabled =true;
			moving();
	}
	//............跟隨球
	public virtual void moving (){
		StartCoroutine(moving(target,Vector3.zero));
	}
	public virtual IEnumerator moving (Transform tar,Vector3 power){
			activeTime=Time.time;
			float keepTime=activeTime;
			bool followTarget=true;
			
			Vector3 gotoPos=default(Vector3);
			
			float centerZ=data.badminton.areaSize.y*0.5f;
			float stayX;
			float stayZ;
			
			if(tar){
				target=tar;
				gotoPos=target.position +power*0.8f;
				gotoPos.y=0;
				stayX=target.position.x ;
				stayZ=model.position.z ;
			}else{
				followTarget=false;
				stayZ=data.badminton.NPC.standAt;
				stayX=0;
			}
			
			// The loop keeps going until a later call changes activeTime.
			while(keepTime==activeTime){
				float time=Time.deltaTime;
				
				//檢查目前話是不是有在打網球
				if(!data.badminton.touchGround && !data.Game.pause && data.badminton.shootTimes!=0)
				if(!data.Game.over && followTarget==true && data.badminton.myTurns==false){
					time*=data.badminton.NPC.moveSpeed;
					
					stayX=target.position.x ;
					//計算球位置
					Vector3 dis=target.position-model.position;
					float mag=dis.magnitude;
					// Limits each step toward the shuttle to canGetHeight. With a limit of 2 and a
					// shuttle 5 units away, the aim point is 2 units along that line.
					if(mag>data.badminton.NPC.canGetHeight)
						dis=data.badminton.NPC.canGetHeight *dis/mag;
					//邊界判斷,球出界時就不鎖定球的xy,固定在某一點等球回來
					if(target.position.z>0 ){
						if(target.position.z <=data.badminton.areaSize.y && Mathf.Abs(target.position.x)<=data.badminton.areaSize.x){
							gotoPos=model.position+dis;
						}else{
							// Once the shuttle leaves the court bounds on the AI's side, chasing
							// stops for the rest of this loop.
							followTarget=false;
						}
					}else gotoPos=model.position+dis;
					
				}else{//不用跟隨
					time*=data.badminton.NPC.returnSpeed;
					gotoPos=new Vector3(Mathf.Sin(data.badminton.NPC.returnSpeed *Time.time)+stayX,1.6f,stayZ);	//回到ready pos
				}else{
					time*=data.badminton.NPC.returnSpeed;
					gotoPos=new Vector3(0,1.6f,centerZ);
				}
				//防止進入球場
				if(gotoPos.z<0.5f)
					gotoPos.z=0.5f;
				//.........移動和旋轉部份像正確面對敵人
				Vector2 angleDis=racket.position-(model.position+new Vector3(0,0.6f));
				racket.position=Vector3.Lerp(racket.position,gotoPos,time);
				float angle=450-Mathf.Atan2(angleDis.y,angleDis.x)*Mathf.Rad2Deg;
				Vector3 racketAngles=racket.localEulerAngles;
				racketAngles.z=angle;
				racket.localEulerAngles=racketAngles;
				Vector3 modelPos=model.position;
				modelPos.x=Mathf.Lerp(model.position.x,racket.position.x,time);
				model.position=modelPos;
				modelPos=model.position;
				// The body follows the racket: its x is lerped toward it and its z is held 0.6
				// behind it.
				modelPos.z=racket.position.z+0.6f;
				model.position=modelPos;
				
				yield return null;
			}
	}
	//............AI擊球
	public virtual void shootBall(Transform other){
		//是不是自己的輪次
		if(!data.badminton.myTurns && !data.badminton.touchGround){
			data.badminton.myTurns=true;
			
			racket.position=other.position;
			//是否打上/放小球
			float angle=90-Mathf.Atan2(netHeight-other.position.y,other.position.z)*Mathf.Rad2Deg;
			if(angle>128 && Random.Range(0f,1f)<data.badminton.NPC.smashing){
				AudioSource.PlayClipAtPoint(audioClips,model.position);
				// A smash aims at a random point on the negative-z side and is scaled by 1 to 1.5.
				shootPower=(new Vector3(Random.Range(-data.badminton.areaSize.x,data.badminton.areaSize.x),0,Random.Range(-3.8f,-data.badminton.areaSize.y*.8f))-other.position )*Random.Range(1f,1.5f);
			}else{
				if(angle>55){
					shootPower= new Vector3(0,0,-data.badminton.areaSize.y*.8f)-other.position;
					// A lob clears the net by half of the flat distance to the target.
					shootPower.y=netHeight-other.position.y +new Vector2(shootPower.x,shootPower.z).magnitude *.5f;
				}else
					shootPower=(new Vector3(other.position.x,netHeight+.5f+55/angle,0)-other.position )*3;
				float speedXZ=3f;
				// With missBall odds, the sideways spread grows from 3 to 3.8.
				if(Random.Range(0,1f)<data.badminton.NPC.missBall) speedXZ=3.8f;
				float speedX=speedXZ*.5f;
				// When shootTimes has reached timesMax, x is pushed toward the side away from the
				// shuttle. Otherwise it is random in either direction.
				shootPower+=new Vector3( data.badminton.shootTimes>=state.timesMax ?(other.position.x>0?-1:1)*Random.Range(speedXZ,speedXZ*.5f):Random.Range(-speedXZ,speedXZ),0, Random.Range(-speedX,speedX));
			}
			// shootTimes counts up and wraps back to 1 after reaching timesMax.
			data.badminton.shootTimes=data.badminton.shootTimes>=state.timesMax ?1:data.badminton.shootTimes +1;
			if(other.rigidbody.isKinematic )
				other.rigidbody.isKinematic =false;
			other.rigidbody.velocity =shootPower;
		}
	}
	
	//==功能齊==
	public virtual string _getPos (){
		// Returns the model position as "x|y|z".
		return model.position.x+"|"+model.position.y+"|"+model.position.z ;
	}
	/// <summary>
	/// Puts the model and racket in place and starts a fresh chase of tar. The racket goes 1 up and
	/// 0.6 toward negative z.
	/// </summary>
	public virtual void _setPos (Vector3 pos,Transform tar){
		model.position =pos;
		racket.position =(pos+new Vector3(0,1,-0.6f));
		StartCoroutine(moving(tar,Vector3.zero));
	}
	
	public virtual void Main(){}
}
