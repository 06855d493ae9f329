using UnityEngine;

[System.Serializable]
public class fc_projectile_beam : MonoBehaviour {
	public int damageAmount=2;
	public damageClass damageType=damageClass.DAMAGE_LASER;
	public float slowTime;
	public float slowPercent;
	public float freezeTime;
	public float knockbackTime;
	public float knockbackDistance;
	public float fearChance;
	public GameObject effectOnTarget;
	public GameObject effectAtSource;
	
	public float sourceWidth=8;
	public float targetWidth=8;
	public float timeToWiden=.1f;
	public float timeToHold=.2f;
	public float timeToShrink=.15f;
	
	//state stuff
	private int beamState;
	private float currentSourceWidth=1;
	private float currentTargetWidth=1;
	private float currentHoldTime;
	
	//rendering
	private LineRenderer beamRender;
	
	
	// Use this for initialization
	public virtual void Start () {
		//main define
		beamState=(int)state.GROW;
		
		//set up the renderer
		beamRender=(LineRenderer)transform.gameObject.GetComponent(typeof(LineRenderer));
		beamRender.SetWidth(currentSourceWidth,currentTargetWidth);

	}
	
	public virtual void FireBeam(Vector3 targetPos){

		//set up the renderer
		beamRender=(LineRenderer)transform.gameObject.GetComponent(typeof(LineRenderer));

		//muzzle flash graphic
		if(effectAtSource) Instantiate(effectAtSource, transform.position, transform.rotation);

		//find our target
		Vector3 myTargetDir = Vector3.Normalize(targetPos - transform.position);

		//do our rendering
		beamRender.SetPosition(0,transform.position);
		beamRender.SetPosition(1,transform.position+myTargetDir*1200);

		RaycastHit[] hitinfo=null;
		hitinfo = Physics.RaycastAll(transform.position, myTargetDir , 1200, fc_mainloop.HIT_LAYER_MASK_ENEMY|fc_mainloop.HIT_LAYER_MASK_ENEMYBLOCKER|fc_mainloop.HIT_LAYER_MASK_ENEMYSKIPGROUND);

		if (hitinfo.Length!=0){
			//find all objects this ray intersects and are on the layer list we specify
			GameObject hitObject=null;
			// Every enemy along the 1200-unit ray is hit, not just the nearest, and RaycastAll
			// returns hits in no set order.
			foreach (RaycastHit hit in hitinfo){
				
				//grab what we're hittingas a GameObject
				hitObject=hit.transform.gameObject;
				
				//is this an enemy safe?
				fc_enemy enemyScript=(fc_enemy)hitObject.GetComponent( typeof(fc_enemy) );
				@global.DebugLog("Enemy hit by laser : " + hitObject.name, (int)debugLog.WEAPONS);
				
				//EFFECTS
				if(effectOnTarget) Instantiate(effectOnTarget, hitObject.transform.position, hitObject.transform.rotation);
				// Fear takes the place of slow and freeze takes the place of knockback; each pair
				// applies at most one effect.
				if(fearChance>0) enemyScript.Fear(fearChance);
				else if(slowTime>0) enemyScript.Slow(slowTime, slowPercent);
				if(freezeTime>0) enemyScript.Freeze(freezeTime);
				else if(knockbackTime>0 && knockbackDistance>0) enemyScript.Knockback(knockbackTime, knockbackDistance);
				enemyScript.TakeDamage(damageAmount,(int)damageType);


			}				
		}



	}
	

	// Update is called once per frame
	public virtual void Update () {
		// Nothing animates until Start or FireBeam has fetched the LineRenderer.
		if(beamRender!=null){
			//state loop godness
			switch(beamState){
			case (int)state.GROW:
				//widening phase
				currentSourceWidth=currentSourceWidth+((sourceWidth-1)/timeToWiden)*Time.deltaTime;
				currentTargetWidth=currentTargetWidth+((targetWidth-1)/timeToWiden)*Time.deltaTime;
				if(currentSourceWidth>sourceWidth) currentSourceWidth=sourceWidth;
				if(currentTargetWidth>targetWidth) currentTargetWidth=targetWidth;
				beamRender.SetWidth(currentSourceWidth,currentTargetWidth);
				//move to next stage?
				if(currentTargetWidth==targetWidth && currentSourceWidth==sourceWidth) beamState=(int)state.HOLD;
				break;
			case (int)state.HOLD:
				//sustain fire phase
				if(currentHoldTime>=timeToHold) beamState=(int)state.SHRINK;
				currentHoldTime+=Time.deltaTime;
				break;
			case (int)state.SHRINK:
				//shrink phase
				currentSourceWidth=currentSourceWidth-((sourceWidth-1)/timeToShrink)*Time.deltaTime;
				currentTargetWidth=currentTargetWidth-((targetWidth-1)/timeToShrink)*Time.deltaTime;
				if(currentSourceWidth<0) currentSourceWidth=0;
				if(currentTargetWidth<0) currentTargetWidth=0;
				
				beamRender.SetWidth(currentSourceWidth,currentTargetWidth);
				//move to next stage?
				if(currentTargetWidth==0 && currentSourceWidth==0) {
					beamState=(int)state.DIE;
					Die();
				}
				break;
			// Destroy takes effect at the end of the frame; this state keeps Update idle until
			// then.
			case (int)state.DIE:
				//dead phase, set nothing
				break;
			}
		}
	}

	public virtual void Die(){
		Object.Destroy(this.gameObject);
	}
}
