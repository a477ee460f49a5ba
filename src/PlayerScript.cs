/*
 * Handles the player's weapons and health. Start resets the position, the speed and the health
 * bar, and initBtn unlocks weapons from the profile and binds the buttons. Every weapon button
 * checks the rpg Animator's integer state (0 idle, 1 automatic, 2 rpg, 3 sniper, 4 grenade) before
 * acting. Each shot goes through createBullet. dmg and Update report a loss through
 * Game.Complete(false, 0).
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	public static float speed=0;
	float timer;
	public MButton avtomatBtn;
	public MButton vodkaBtn;
	public MButton rpgBtn;
	public MButton sniperBtn;
	public MButton granedBtn;
	public GameObject avtomatBullet;
	public GameObject createBulletPos;
	public float hp=1;
	public MSlider hpbar;
	public GameObject gun;
	public GameObject rpg;
	public int kalashReloadBullet=30;
	bool flagAvtomatAttack;
	int rotate;

	// Use this for initialization
	void Start () {
		transform.position = new Vector3(0,1,1);
		// speed is static and outlives scene reloads, so it is zeroed on each Start.
		speed=0;
		hpbar.value = hp;

		initBtn();

	}

	void initBtn(){
		rpgBtn.enable=false;
		granedBtn.enable=false;
		sniperBtn.enable=false;

		// haveGuns acts as bit flags (1 rpg, 2 sniper, 4 grenade), so 5 unlocks grenade and rpg;
		// any other value leaves all three disabled.
		switch(MApplication.instance.profile.haveGuns){
		case 1:
			rpgBtn.enable=true;
			break;
		case 2:
			sniperBtn.enable=true;
			break;
		case 3:
			rpgBtn.enable=true;
			sniperBtn.enable=true;
			break;
		case 4:
			granedBtn.enable=true;
			break;
		case 5:
			granedBtn.enable=true;
			rpgBtn.enable=true;
			break;
		case 6:
			granedBtn.enable=true;
			sniperBtn.enable=true;
			break;
		case 7:
			rpgBtn.enable=true;
			granedBtn.enable=true;
			sniperBtn.enable=true;
			break;
		}
		
		avtomatBtn.onClick = (MButton a)=>{
			if(rpg.GetComponent<Animator>().GetInteger("state")==1){
				flagAvtomatAttack=false;
				rpg.GetComponent<Animator>().SetInteger("state",0);
			}
		};

		// Fire starts only from idle. A release (onClick) or a cancel returns to idle, and
		// clearing flagAvtomatAttack ends the createAvtomatBullet chain.
		avtomatBtn.onDown = (MButton a)=>{
			if(rpg.GetComponent<Animator>().GetInteger("state")==0){
				flagAvtomatAttack=true;
				rpg.GetComponent<Animator>().SetInteger("state",1);
				Invoke("createAvtomatBullet",0.1f);
			}
		};
		avtomatBtn.onCancel = (MButton a)=>{
			if(rpg.GetComponent<Animator>().GetInteger("state")==1){
				flagAvtomatAttack=false;
				rpg.GetComponent<Animator>().SetInteger("state",0);
			}
		};
		vodkaBtn.onClick = (MButton a)=>{
			if(MApplication.instance.profile.score > 0 && hpbar.value < 1){
				dmg(0.1f*-1);
				MApplication.instance.profile.score--;
				Camera.main.GetComponent<Game>().recountScore(0);
			}
		};

		// Special shots land after one second, when returnToSimpleState also resets the state to
		// 0.
		rpgBtn.onClick = (MButton a)=>{
			if(rpg.GetComponent<Animator>().GetInteger("state")==0){
				Invoke("rpgShoot",1);
				rpgBtn.enableBtnOnSec(7);
				rpg.GetComponent<Animator>().SetInteger("state",2);
				Invoke("returnToSimpleState",1);
			}
		};

		sniperBtn.onClick = (MButton a)=>{
			if(rpg.GetComponent<Animator>().GetInteger("state")==0){
				Invoke("sniperShoot",1);
				sniperBtn.enableBtnOnSec(7);
				rpg.GetComponent<Animator>().SetInteger("state",3);
				Invoke("returnToSimpleState",1);
			}
		};


		granedBtn.onClick = (MButton a)=>{
			if(rpg.GetComponent<Animator>().GetInteger("state")==0){
				granedBtn.enableBtnOnSec(7);
				rpg.GetComponent<Animator>().SetInteger("state",4);
				Invoke("returnToSimpleState",1);
				Invoke("granateShoot",1);
			}
		};

	}

	void granateShoot(){

		createBullet(3);
		
	}

	void sniperShoot(){
		
		createBullet(2);

	}
	
	void rpgShoot(){
		
		createBullet(1);
		
	}

	void createBullet(int index){
		Vector3 pos = createBulletPos.transform.position;
		pos.z = -1;
		
		GameObject obj = Instantiate(avtomatBullet,pos,Quaternion.identity) as GameObject ;
		obj.name = Random.Range(0,1111000).ToString();
		
		obj.GetComponent<MSprite>().rotation = GetComponent<MSprite>().rotation;

		// Rotation is in degrees: 90 gives PI/2 and a force of about (0, 700).
		float angle = GetComponent<MSprite>().rotation / 180 * Mathf.PI;
		int speedBullet = 700;
		obj.rigidbody2D.AddForce(new Vector2(speedBullet*Mathf.Cos (angle),speedBullet*Mathf.Sin (angle)));
		obj.GetComponent<BulletScript>().index = index;
		Destroy(obj, 3);
	}

	void returnToSimpleState(){
		rpg.GetComponent<Animator>().SetInteger("state",0);
	}
	
	void createAvtomatBullet(){
		
		if(flagAvtomatAttack){
			// The counter drops before each shot, so a full 30 yields 29 shots at 0.1 s intervals,
			// then resets and calls enableBtnOnSec(3).
			kalashReloadBullet--;
			
			if(kalashReloadBullet<=0){
				kalashReloadBullet = 30;
				avtomatBtn.enableBtnOnSec(3);
			}
			else{
				createBullet(0);
				Invoke("createAvtomatBullet",0.1f);
			}
		}
	}
	/// <summary>
	/// Negative damage heals, as vodka does with -0.1 per score point. hp is capped at 1, and 0 or
	/// less ends the level as a loss.
	/// </summary>
	public void dmg(float damage){
		hp-=damage;
		if(hp>1){
			hp = 1;
		}
		if(hp<=0){
			Camera.main.GetComponent<Game>().Complete(false, 0);
			hpbar.value = 0;
		}
		else{
			hpbar.value = hp;
		}
		
	}
	// Update is called once per frame
	void Update () {
		if(Time.timeScale != 0){
			// While time runs, a player that has nearly stopped with backWheel right of frontWheel
			// loses, and so does one not visible from the main camera.
			if(Mathf.Abs(rigidbody2D.velocity.x)<1){
				if(GameObject.Find("backWheel").transform.position.x > GameObject.Find("frontWheel").transform.position.x){
					Camera.main.GetComponent<Game>().Complete(false, 0);
				}
			}
			
			if(!renderer.IsVisibleFrom(Camera.main)){
				Camera.main.GetComponent<Game>().Complete(false, 0);
			}
			
		}

	}
}
