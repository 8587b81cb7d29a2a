/*
 * Manages a car's weapon props. It keeps a refillable default weapon taken from player data and
 * swaps in weapons picked up on the track. It fires the current weapon and applies weapon effects
 * when this car is hit. UseCurrentProp checks that the weapon can be used, fires it through
 * UseProp, and lowers the count. When the count reaches zero it either goes back to the default
 * weapon or starts the default weapon's cooldown coroutine. Timed effects each keep a flag and a
 * coroutine started by name, so using one again restarts its timer instead of stacking a second
 * one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// propTypesArr and propTimeCDArr are parallel ten-entry arrays, and the player's weaponID indexes
/// both of them. For example, weaponID 6 gives Claw with a 10 second cooldown, and weaponID 8 gives
/// SolidDoor with 30 seconds.
/// </summary>
public class CarProps_final : MonoBehaviour {

	/****道具类***/
	/// <summary>
	/// 武器个数，所有武器共用
	/// </summary>
	public int numberOfProp=0;
	
	/// <summary>
	/// 是否是使用的默认武器
	/// </summary>
	internal bool isUsingDefault=false;
	
	/// <summary>
	/// 默认武器类型
	/// </summary>
	internal PropType defaultProp=PropType.Missile;
	
	/// <summary>
	/// 默认武器cd状态
	/// </summary>
	internal bool isDefaultInCD=false;
	
	/// <summary>
	/// 默认武器个数
	/// </summary>
	public int defaultPropNum=3;
	
	/// <summary>
	/// 当前使用武器
	/// </summary>
	public PropType currentProp=PropType.Missile;
	
	/// <summary>
	/// 动态武器的cd时间
	/// </summary>
	internal float propCD=5;
	
	/// <summary>
	/// 武器类型列表
	/// </summary>
	private PropType[] propTypesArr = {
	PropType.Missile,
	PropType.Shield,
	PropType.Wave,
	PropType.Spike,
	PropType.Ice,
	PropType.Mine,
	PropType.Claw,
	PropType.SeekMissile,
	PropType.SolidDoor,
	PropType.TimeStop
	};
	
	/// <summary>
	/// 武器cd时间列表
	/// </summary>
	private float[] propTimeCDArr=new float[]{15.0f,15.0f,15.0f,15.0f,15.0f,15.0f,10.0f,15.0f,30.0f,20.0f};
	
	/// <summary>
	/// 车控制器
	/// </summary>
	private CarBase controller;
	
	/// <summary>
	/// 是否玩家控制
	/// </summary>
	private bool isUserControl=false;
	
	/// <summary>
	/// cd结束时间
	/// </summary>
	private float endTime;
	
	/// <summary>
	/// 缓存的变换
	/// </summary>
	private Transform mTransform;
	
	/// <summary>
	/// 额外武器个数
	/// </summary>
	private int weaponNumExt=0;
	
	/// <summary>
	/// 伤害比例
	/// </summary>
	private float damageRatio=1;

	/****盾牌类****/
	/// <summary>
	/// 盾牌物体位置
	/// </summary>
	public Transform shieldPos;
	
	/// <summary>
	/// 是否拥有盾牌
	/// </summary>
	internal bool isShield=false;
	
	/// <summary>
	/// 盾牌物体
	/// </summary>
	private GameObject shieldObj;
	
	/***导弹类***/
	/// <summary>
	/// 导弹位置
	/// </summary>
	public Transform missilePos;
	
	
	/***冰冻类***/
	/// <summary>
	/// 是否正在冰冻
	/// </summary>
	internal bool isIcing=false;
	
	/// <summary>
	/// 冰冻物体
	/// </summary>
	private GameObject iceObj;
	
	/***尖刺类***/
	/// <summary>
	/// 是否正在使用尖刺
	/// </summary>
	internal bool isUsingSpike=false;
	
	/// <summary>
	/// 尖刺物体
	/// </summary>
	private GameObject spikeObj;
	
	
	/***固化城门类***/
	/// <summary>
	/// 是否固化城门
	/// </summary>
	internal bool isSolidDoor=false;
	
	
	/***时间停止类***/
	/// <summary>
	/// 是否时间正在停止
	/// </summary>
	internal bool isTimeStoping=false;
	
	/// <summary>
	/// mTransform is cached here so that Start and every later method can read it without looking
	/// it up again.
	/// </summary>
	void Awake() {
		mTransform=transform;
	}
	
	void Start () {
		// Every other method dereferences controller, so without a CarBase the component disables
		// itself instead of failing later.
		controller=GetComponent<CarBase>();
		if(controller==null)
		{
			enabled=false;
			return;
		}
		// Only the player's car reads GameDataManager. AI cars skip this block, so SetDefaultProp
		// is not called here and their fields keep their initial values.
		isUserControl=controller.isPlayerCar;
		if(isUserControl)
		{
			// When orID is 9, damageRatio becomes 2, which doubles the damage this car itself
			// takes from missiles, mines and waves in OnPropAttack.
			if(Singleton<GameDataManager>.Instance.playerData.orID==9)
			{
				damageRatio=2;
			}
			
			// When orID is 10, two extra uses are added to the default weapon further down.
			if(Singleton<GameDataManager>.Instance.playerData.orID==10)
			{
				weaponNumExt=2;
			}
			
			int idx=Singleton<GameDataManager>.Instance.playerData.weaponID;
			defaultProp=propTypesArr[idx];
			propCD=propTimeCDArr[idx];
			
			// weapnCDTime halves the cooldown, so a SolidDoor default goes from 30 to 15 seconds.
			if(controller.weapnCDTime)
			{
				propCD*=0.5f;
			}
			
			// A Missile default gets 3 uses and any other weapon gets 1, before weaponNumExt is
			// added. For example, Missile with orID 10 gives 5 uses.
			if(defaultProp==PropType.Missile)
			{
				defaultPropNum=3;
			}
			else
			{
				defaultPropNum=1;
			}
			defaultPropNum+=weaponNumExt;
			// This must run after defaultPropNum is final, because SetDefaultProp copies it into
			// numberOfProp.
			SetDefaultProp();
			
			GameManager.instance.gameWin.SetPropType(currentProp,numberOfProp);
		}
	}
	
	/// <summary>
	/// 设置默认武器
	/// </summary>
	public void SetDefaultProp()
	{
		currentProp=defaultProp;
		// If the default weapon is still cooling down, the count stays 0 and the UI resumes the
		// countdown from the stored endTime. StartPropCD refills the count later, because
		// isUsingDefault is set below.
		if(isDefaultInCD)
		{
			numberOfProp=0;
			if(isUserControl)
			{
				GameManager.instance.gameWin.StartCD(endTime,propCD);
			}
		}
		else
		{
			numberOfProp=defaultPropNum;
		}
		isUsingDefault=true;
	}
	
	/// <summary>
	/// 获取周边道具
	/// </summary>
	/// <param name="prop">道具类型</param>
	public void OnGetProp(PropType prop)
	{
		// Speed balls only add boost and leave the weapon alone. Any other type replaces the
		// current weapon and drops whatever uses were left, including those of the default weapon.
		switch(prop)
		{
			case PropType.SpeedBallSmall:
				controller.AddBoost(10f);
				if(controller.isPlayerCar)
					Singleton<AudioManager>.Instance.PlayPropSfx(PropType.SpeedBallSmall);
				break;
			case PropType.SpeedBallBig:
				controller.AddBoost(100f);
				if(controller.isPlayerCar)
					Singleton<AudioManager>.Instance.PlayPropSfx(PropType.SpeedBallBig);
				break;
			default:
				if(controller.isPlayerCar)
					Singleton<AudioManager>.Instance.GetWeapon();
				// With isUsingDefault cleared, a running default cooldown ends without refilling,
				// and when this weapon runs out UseCurrentProp returns to SetDefaultProp.
				isUsingDefault=false;
				
				if(prop==PropType.Missile)
				{
					numberOfProp=3;	
				}
				else
				{
					numberOfProp=1;
				}
				currentProp=prop;
				if(isUserControl)
				{
					GameManager.instance.gameWin.SetPropType(currentProp,numberOfProp);	
				}
				break;
		}
	}
	
	/// <summary>
	/// 武器是否可用
	/// </summary>
	/// <returns></returns>
	private bool CanUseProp()
	{
		// This is false after DiscardProp (NULL), when no uses are left, or when the car is dead.
		return (currentProp!=PropType.NULL && numberOfProp>0 && !controller.isDead);
	}
	
	
	/// <summary>
	/// 使用道具
	/// </summary>
	/// <param name="type">道具类型</param>
	public void UseProp(PropType type)
	{
		// The sound effect, the useWeapons count and the progress of quest 10 apply only to the
		// player's car.
		if(controller.isPlayerCar)
		{
			Singleton<AudioManager>.Instance.PlayPropSfx(type);
			
			controller.carData.useWeapons++;
			Singleton<GameDataManager>.Instance.CheckQuest(10, 1);
		}
		// Types with no case here, such as the speed balls or NULL, do nothing.
		switch(type)
		{
			case PropType.Shield:
				UseShield();
				break;
			case PropType.Missile:
				FireMissile();
				break;
			case PropType.Ice:
				UseIce();
				break;
			case PropType.Wave:
				UseWave();
				break;
			case PropType.Spike:
				UseSpike();
				break;
			case PropType.Claw:
				UseClaw();
				break;
			case PropType.Mine:
				SetMine();
				break;
			case PropType.SolidDoor:
				SetSolidDoor();
				break;
			case PropType.SeekMissile:
				FireSeekMissile();
				break;
			case PropType.TimeStop:
				UseTimeStop();
				break;
		}
	}
	
	/// <summary>
	/// 使用当前武器
	/// </summary>
	public bool UseCurrentProp()
	{
		if(!CanUseProp())
			return false;
		
		UseProp(currentProp);
		
		// The count drops after the weapon fires. For example, a picked-up Missile with 3 uses
		// reaches 0 on the third shot, and the default weapon is then restored.
		numberOfProp--;
		if(numberOfProp==0)
		{
			// When the default weapon itself runs out, its count stays 0 until the cooldown
			// coroutine refills it.
			if(!isUsingDefault)
			{
				SetDefaultProp();
			}
			else
			{
				StartCoroutine(StartPropCD());
			}
		}
		
		// The UI is refreshed after any switch, so it shows the default weapon as soon as a pickup
		// is used up.
		if(isUserControl)
		{
			GameManager.instance.gameWin.SetPropType(currentProp,numberOfProp);
		}
		return true;
	}
	
	/// <summary>
	/// 开始武器cd
	/// </summary>
	IEnumerator StartPropCD()
	{
		// This guard stops overlapping calls from starting a second timer.
		if(!isDefaultInCD)
		{
			isDefaultInCD=true;
			// endTime is kept in a field so that SetDefaultProp can resume the UI countdown when
			// the car returns to the default weapon mid-cooldown.
			endTime=Time.time+propCD;
			if(isUserControl)
				GameManager.instance.gameWin.StartCD(endTime,propCD);
			while(Time.time<endTime)
			{
				yield return null;
			}
			isDefaultInCD=false;
			// The count is refilled only if the default weapon is still held. If a pickup replaced
			// it, the next SetDefaultProp finds isDefaultInCD false and gives the full count.
			if(isUsingDefault)
			{
				numberOfProp=defaultPropNum;
				if(isUserControl)
					GameManager.instance.gameWin.DisableCD();
			}
		}
	}
	
	/// <summary>
	/// 收到武器攻击
	/// </summary>
	/// <param name="type">道具类型</param>
	/// <param name="user">投掷者</param>
	public void OnPropAttack(PropType type,GameObject user)
	{
		// Dead cars and shielded cars ignore every attack.
		if(controller.isDead)
			return;
		if(isShield)
			return;
		
		switch(type)
		{
			// Spike, SeekMissile and SolidDoor have no effect through this path.
			case PropType.Spike:
				break;
			case PropType.SeekMissile:
				break;
			case PropType.SolidDoor:
				break;
			case PropType.Missile:
				// Damage is scaled by this car's damageRatio, so a missile does 2000 when the
				// ratio is 2. The attacker's CarBase is passed on to the health component.
				controller.carHealth.OnDamage(1000*damageRatio,user.GetComponent<CarBase>());
				break;
			case PropType.Mine:
				controller.carHealth.OnDamage(1200*damageRatio,user.GetComponent<CarBase>());
				break;
			case PropType.Ice:
				if(controller.isPlayerCar)
					Singleton<AudioManager>.Instance.PlayPropSfx(type);
				controller.carProps.OnIce();
				break;
			case PropType.Wave:
				controller.carHealth.OnDamage(200*damageRatio,user.GetComponent<CarBase>());
				// After the damage, the attacker's position is handed to controller.OnWave.
				controller.OnWave(user.transform.position);
				break;
			case PropType.Claw:
				OnClaw(user);
				break;
			case PropType.TimeStop:
				controller.carProps.OnTimeStop();
				break;
		}
	}
	
	/// <summary>
	/// 丢弃武器
	/// </summary>
	public void DiscardProp()
	{
		// isUsingDefault is left unchanged. CanUseProp fails until a pickup arrives or
		// SetDefaultProp runs.
		currentProp=PropType.NULL;
		numberOfProp=0;
	}
	
	/****盾牌相关****/
	/// <summary>
	/// 使用盾牌
	/// </summary>
	public void UseShield()
	{
		// If the shield is already up, only its timer is restarted. Stopping by name works only
		// because ShieldSeq is always started by name.
		if(isShield)
		{
			StopCoroutine("ShieldSeq");
		}
		else
		{
			shieldObj=Singleton<PropsSystem>.Instance.GetShield();
			if(shieldObj)
			{
				shieldObj.transform.parent=shieldPos;
				shieldObj.transform.localPosition=Vector3.zero;
				shieldObj.transform.localEulerAngles=Vector3.zero;
				shieldObj.transform.localScale=Vector3.one;
			}

			// The flag is set even when the pool returns no object, so attacks are still blocked.
			isShield=true;
		}
		
		StartCoroutine("ShieldSeq");
	}
	
	IEnumerator ShieldSeq()
	{
		// The second argument is 0.5 when the car's weapnEffectTime flag is set and 0 otherwise.
		// The other timed effects use the same pattern.
		float time=PropsSystem.GetPropTime(PropType.Shield,controller.weapnEffectTime?0.5f:0);
		yield return Yielder.GetWaitForSeconds(time);
		HideShield();
	}
	
	/// <summary>
	/// 隐藏盾牌
	/// </summary>
	public virtual void HideShield()
	{
		// This guard lets HideShield be called from outside the timer without releasing the object
		// twice.
		if(isShield)
		{
			isShield=false;
			if(shieldObj)
			{
				Singleton<PropsSystem>.Instance.DestoryProp(shieldObj);
				shieldObj=null;
			}
		}
	}
	/****导弹相关****/
	/// <summary>
	/// 发射导弹
	/// </summary>
	public void FireMissile()
	{
		GameObject missile=Singleton<PropsSystem>.Instance.GetMissile();
		missile.transform.position= missilePos.position;
		
		// Zeroing x and z keeps only the yaw of the launch point, so the missile starts level
		// whatever the car's pitch or roll.
		Vector3 eulerAngle=missilePos.eulerAngles;
		eulerAngle.z=eulerAngle.x=0;
		
		missile.transform.eulerAngles=eulerAngle;
		
		SimpleMissile_final sm= missile.GetComponent<SimpleMissile_final>();
		sm.Init(gameObject);
	}
	
	/****冰冻相关****/
	/// <summary>
	/// 冻结
	/// </summary>
	public void OnIce()
	{
		// The same restart pattern as the shield applies. Being frozen again only resets the thaw
		// timer.
		if(isIcing)
		{
			StopCoroutine("IceSeq");
		}
		else
		{
			controller.OnIce();
			if(controller.isPlayerCar)
			{
				GameManager.instance.gameWin.ShowIce(true);
			}
			isIcing=true;
			
			// An existing ice object is reused rather than fetched again.
			if(iceObj==null)
			{
				iceObj=Singleton<PropsSystem>.Instance.GetIce();
			}
			
			if(iceObj)
			{
				iceObj.transform.parent=mTransform;
				iceObj.transform.localPosition=new Vector3(0,0.3f,0);
				iceObj.transform.localEulerAngles=Vector3.zero;
				iceObj.transform.localScale=Vector3.one;
			}
		}
		
		StartCoroutine("IceSeq");
	}
	
	/// <summary>
	/// 解冻
	/// </summary>
	private void StopIcing()
	{
		if(controller.isPlayerCar)
			GameManager.instance.gameWin.ShowIce(false);
		controller.StopIcing();
		isIcing=false;
		if(iceObj)
		{
			Singleton<PropsSystem>.Instance.DestoryProp(iceObj);
			iceObj=null;
		}
	}
	
	IEnumerator IceSeq()
	{
		float time=PropsSystem.GetPropTime(PropType.Ice,controller.weapnEffectTime?0.5f:0);
		yield return Yielder.GetWaitForSeconds(time);
		StopIcing();
		// The particle effect at the thaw is spawned only for the player's car.
		if(controller.isPlayerCar)
			PoolManager.Pools["Particle"].Spawn("WeaponEffect",transform.position);
	}
	
	/****冰冻道具相关***/
	/// <summary>
	/// 释放冰冻道具
	/// </summary>
	public void UseIce()
	{
		ShowWave();
		
		// Living rival cars within 30 units are frozen. Squared distances are compared with 900.
		CarBase[] cars = Singleton<CarManager>.Instance.GetRivalCars(controller.teamColor);
		Vector3 position=mTransform.position;
		for(int i=0;i<cars.Length;i++)
		{
			if(cars[i]==null)
				continue;
			if(cars[i].isDead)
				continue;
			Vector3 carPos=cars[i].mTransform.position;
			if((carPos-position).sqrMagnitude<30*30)
			{
				cars[i].carProps.OnPropAttack(PropType.Ice,gameObject);
			}
		}
		// Active balls within the same radius get an OnIce message. DontRequireReceiver avoids an
		// error when a ball has no handler.
		BetterList<Transform> balls=Singleton<PitchManager>.Instance.GetActiveBall();
		for(int i=0;i<balls.size;i++)
		{
			Transform t=balls.buffer[i];
			Vector3 ballPos=t.position;
			if((ballPos-position).sqrMagnitude<30*30)
			{
				t.SendMessage("OnIce",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// 释放冲击波道具
	/// </summary>
	public void UseWave()
	{
		ShowWave();
		
		CarBase[] cars = Singleton<CarManager>.Instance.GetRivalCars(controller.teamColor);
		Vector3 position=mTransform.position;
		for(int i=0;i<cars.Length;i++)
		{
			if(cars[i]==null)
				continue;
			if(cars[i].isDead)
				continue;
			Vector3 carPos=cars[i].mTransform.position;
			float sqrDist=(carPos-position).sqrMagnitude;
			if(sqrDist<30*30)
			{
				// The ratio uses squared distance, so the delay grows with the square of the
				// distance. A car 15 units away gives 225/900 = 0.25, which gives 0.125, which
				// gives a 0.1 second delay. A car 27 units away gives 0.81, which gives 0.405,
				// which gives 0.4.
				float time=GetWaveDelayTime(sqrDist/(30*30));
				StartCoroutine(UseWaveDelay(time,cars[i].carProps));
			}
		}
	}
	
	/// <summary>
	/// 获取延迟时间
	/// </summary>
	/// <returns>时间</returns>
	/// <param name="ratio">比例</param>
	private float GetWaveDelayTime(float ratio)
	{
		// Half the ratio is snapped to steps of 0.1 between 0.1 and 0.5.
		float time=0.5f*ratio;
		
		if(time<0.15f)
			return 0.1f;
		else if(time<0.25f)
			return 0.2f;
		else if(time<0.35f)
			return 0.3f;
		else if(time<0.45f)
			return 0.4f;
		return 0.5f;
	}
	
	IEnumerator UseWaveDelay(float time, CarProps_final carProp)
	{
		yield return Yielder.GetWaitForSeconds(time);
		// The hit is applied after the delay, with this car recorded as the attacker.
		carProp.OnPropAttack(PropType.Wave,gameObject);
	}
	
	/// <summary>
	/// 显示波纹
	/// </summary>
	public void ShowWave()
	{
		GameObject wave=Singleton<PropsSystem>.Instance.GetWave();
		// The wave object is parented one unit above the car so it follows the car.
		wave.transform.parent=mTransform;
		wave.transform.localPosition=new Vector3(0,1.0f,0);
		wave.transform.localEulerAngles=Vector3.zero;
	}
	
	/***尖刺相关***/
	public void UseSpike()
	{
		if(isUsingSpike)
		{
			StopCoroutine("SpikeSeq");
		}
		else
		{
			
			spikeObj=Singleton<PropsSystem>.Instance.GetSpike();
			Transform t=spikeObj.transform;
			t.parent=mTransform;
			t.localPosition=Vector3.zero;
			// The spike's world rotation is reset, not its local one.
			t.rotation=Quaternion.identity;
			isUsingSpike=true;
		}
		
		StartCoroutine("SpikeSeq");
	}
	
	IEnumerator SpikeSeq()
	{
		float time=PropsSystem.GetPropTime(PropType.Spike,controller.weapnEffectTime?0.5f:0);
		yield return Yielder.GetWaitForSeconds(time);
		HideSpike();
	}
	
	/// <summary>
	/// 隐藏尖刺
	/// </summary>
	public virtual void HideSpike()
	{
		if(isUsingSpike)
		{
			isUsingSpike=false;
			if(spikeObj)
			{
				Singleton<PropsSystem>.Instance.DestoryProp(spikeObj);
			}
		}
	}
	
	/***地雷***/
	/// <summary>
	/// 释放地雷
	/// </summary>
	public void SetMine()
	{
		Vector3 position = mTransform.position;
		// The mine is placed at the car's position with its height forced to 1.
		position.y=1;
		GameObject mine=Singleton<PropsSystem>.Instance.GetMine();
		mine.transform.position=position;
		Mine_fianl m = mine.GetComponent<Mine_fianl>();
		m.Init(gameObject);
	}
	
	/***固化城门***/
	
	public void SetSolidDoor()
	{
		if(isSolidDoor)
		{
			StopCoroutine("SolidDoorSeq");
		}
		else
		{
			isSolidDoor=true;
			// Only this car's own team door is made solid. Using the weapon again restarts the
			// timer.
			Singleton<PitchManager>.Instance.pitchInfo.ChangeDoorToSolid(controller.teamColor);
		}
		
		StartCoroutine("SolidDoorSeq");
	}
	
	IEnumerator SolidDoorSeq()
	{
		float time=PropsSystem.GetPropTime(PropType.SolidDoor,controller.weapnEffectTime?0.5f:0);
		yield return Yielder.GetWaitForSeconds(time);
		HideSolidDoor();
	}
	
	/// <summary>
	/// 隐藏固城护门
	/// </summary>
	public virtual void HideSolidDoor()
	{
		if(isSolidDoor)
		{
			isSolidDoor=false;
			Singleton<PitchManager>.Instance.pitchInfo.ChangeDoorToNormal(controller.teamColor);
		}
	}
	
	/***跟踪导弹***/
	public void FireSeekMissile()
	{
		GameObject seekMissile=Singleton<PropsSystem>.Instance.GetSeekMissile();
		seekMissile.transform.position= missilePos.position;
		seekMissile.transform.eulerAngles = new Vector3(270, 0, 0);
		
		CarBase[] cars = Singleton<CarManager>.Instance.GetRivalCars(controller.teamColor);
		Vector3 position=mTransform.position;
		// The search starts from a large value and keeps the nearest living rival. If there is
		// none, target stays null and is passed to Init as it is.
		float minSqrDist=10000000;
		Transform target=null;
		for(int i=0;i<cars.Length;i++)
		{
			if(cars[i]==null)
				continue;
			if(cars[i].isDead)
				continue;
			Vector3 carPos=cars[i].mTransform.position;
			float sqrDist=(carPos-position).sqrMagnitude;
			if(sqrDist<minSqrDist)
			{
				target=cars[i].mTransform;
				minSqrDist=sqrDist;
			}
		}
		
		SeekMissile_final sm=seekMissile.GetComponent<SeekMissile_final>();
		sm.Init(gameObject,target);
	}
	
	/****发射飞爪****/
	
	/// <summary>
	/// 使用飞爪道具
	/// </summary>
	public void UseClaw()
	{
		GameObject claw=Singleton<PropsSystem>.Instance.GetClaw();
		claw.transform.position= missilePos.position;
		
		Vector3 eulerAngle=missilePos.eulerAngles;
		// The claw is aimed like the missile, using only the launch point's yaw.
		eulerAngle.z=eulerAngle.x=0;
		
		claw.transform.eulerAngles=eulerAngle;
		
		Claw_final c = claw.GetComponent<Claw_final>();
		c.Init(gameObject);
	}
	
	/// <summary>
	/// 收到飞爪攻击
	/// </summary>
	/// <param name="clawOwner">飞爪发射者</param>
	public void OnClaw(GameObject clawOwner)
	{
		// The pull vector points toward the claw's owner, is raised by 0.7 and is scaled by 30. An
		// owner straight ahead along +z gives (0, 21, 30).
		Vector3 forceSource=clawOwner.transform.position-mTransform.position;
		forceSource.Normalize();
		forceSource.y+=0.7f;
		forceSource*=30;
		
		Vector3 velocity=rigidbody.velocity;
		// Subtracting the current velocity under VelocityChange makes the car's new velocity equal
		// the pull vector.
		rigidbody.AddForce(forceSource-velocity,ForceMode.VelocityChange);
	}
	
	/****时间停止****/
	
	/// <summary>
	/// 被时间停止
	/// </summary>
	public void OnTimeStop()
	{
		// Time stop freezes the car with the same controller.OnIce used for ice, but shows its own
		// UI and has its own flag and timer.
		if(!isTimeStoping)
		{
			controller.OnIce();
			if(controller.isPlayerCar)
			{
				GameManager.instance.gameWin.ShowTimeStop(true);
			}
			isTimeStoping=true;
		}
		else
		{
			StopCoroutine("TimeStopSeq");
		}
		
		StartCoroutine("TimeStopSeq");
	}
	
	private void StopTimeStoping()
	{
		if(controller.isPlayerCar)
			GameManager.instance.gameWin.ShowTimeStop(false);
		controller.StopIcing();
		isTimeStoping=false;
	}
	
	IEnumerator TimeStopSeq()
	{
		float time=PropsSystem.GetPropTime(PropType.TimeStop,controller.weapnEffectTime?0.5f:0);
		yield return Yielder.GetWaitForSeconds(time);
		
		StopTimeStoping();
	}
	
	/// <summary>
	/// 时间停止道具
	/// </summary>
	public void UseTimeStop()
	{
		// The rival lists of both colours are queried, not just this car's rivals, so cars on
		// either side can be hit. The controller check below keeps the caster out.
		UseTimeStop(TeamColor.Red);
		UseTimeStop(TeamColor.Blue);
		
		//球也要冻结
		BetterList<Transform> balls=Singleton<PitchManager>.Instance.GetActiveBall();
		// Every active ball is frozen, with no distance limit.
		for(int i=0;i<balls.size;i++)
		{
			Transform t=balls.buffer[i];
			t.SendMessage("OnIce",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// 时间停止道具
	/// </summary>
	private void UseTimeStop(TeamColor teamColor)
	{
		CarBase[] cars = Singleton<CarManager>.Instance.GetRivalCars(teamColor);

		for(int i=0;i<cars.Length;i++)
		{
			if(cars[i]==null)
				continue;
			if(cars[i].isDead)
				continue;
			
			if(cars[i]==controller)
			{
				continue;
			}
			
			cars[i].carProps.OnPropAttack(PropType.TimeStop,gameObject);
		}
	}
}
