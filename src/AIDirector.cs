/*
 * Keeps pools of ready-made enemy objects for each pooled fly type and hands them out on request.
 * When every member of a pool is busy, that pool grows by poolIncrementAmount. Awake builds the
 * type-to-name table, and Start chooses high or low resolution prefabs before starting InitPools,
 * so the resolution is settled before any pool object is made. Spawn is the entry point: it takes
 * an object from a pool through getFly or makes a fresh one through CreateFly, and both routes run
 * InitFly. Every pooled object goes into its type's pool and into masterPool, which the counting
 * and clearing methods walk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class AIDirector : MonoBehaviour {

//SOURCE PREFABS TO CLONE
public GameObject normalFly;
public GameObject normalFlyTwo;
public GameObject normalFlyThree;
public GameObject fastFly;
public GameObject shieldFly;
public GameObject badFly;
//LOW RES PREFABS
public GameObject normalFlyLOWRES;
public GameObject normalFlyTwoLOWRES;
public GameObject normalFlyThreeLOWRES;
public GameObject fastFlyLOWRES;
public GameObject shieldFlyLOWRES;
public GameObject badFlyLOWRES;

//Pools
public Array normalFlyPool;
public Array normalFlyTwoPool;
public Array normalFlyThreePool;
public Array fastFlyPool;
public Array shieldFlyPool;
public Array badFlyPool;
/// <summary>
/// Holds every pooled instance of all six pooled types but not objects made by CreateFly, so its
/// length is the total pooled size.
/// </summary>
public Array masterPool;

//pool sizes
public int normalFlyPoolSize = 15;
public int normalFlyTwoPoolSize = 15;
public int normalFlyThreePoolSize = 15;
public int fastFlyPoolSize = 10;
public int shieldFlyPoolSize = 2;
public int badFlyPoolSize = 5;

/// <summary>
/// Number of objects IncreasePools adds per call when a pool has no inactive member; the retry in
/// getFly relies on this being at least 1.
/// </summary>
public int poolIncrementAmount = 1;

public bool enableTrails = true;
/// <summary>
/// Changed only through the increment and decrement methods and zeroed by ResetCounters; they are
/// never recomputed from the pools.
/// </summary>
public int activeFlyCount;
public int activeBugCount;

public bool usePools = true;

/// <summary>
/// Set in Start. forceLowRes and forceHighRes override the device check, and when both are set
/// forceHighRes wins because it is applied last.
/// </summary>
public bool useLowRes;
public bool forceLowRes;
public bool forceHighRes;
private GameControl gc;

//HashTable
public Hashtable flyNames;

//enhancements
public bool spawnCoinPack;
public int coinPackAmount;
public GameObject coinPackVisual;

public void Awake(){
	// Looked up by object name; Start and CreateFly both read gc, so it must be found here.
	gc = GameObject.Find( "GameControl" ).GetComponent( typeof(GameControl) ) as GameControl;
	GenerateNamesTable();
}

public void GenerateNamesTable(){
	// A new table is made on each call, so calling this again never hits Hashtable.Add's
	// duplicate-key exception.
	flyNames = new Hashtable();
	flyNames.Add( EFlyType.NormalFly, "NormalFly" );
	flyNames.Add( EFlyType.NormalFlyTwo, "NormalFlyTwo" );
	flyNames.Add( EFlyType.NormalFlyThree, "NormalFlyThree" );
	flyNames.Add( EFlyType.FastFly, "FastFly" );
	flyNames.Add( EFlyType.ShieldFly, "ShieldFly" );
	flyNames.Add( EFlyType.BadFly, "BadFly" );
	flyNames.Add( EFlyType.MultiplierFly, "MultiplierFly" );
}

public void Start () {
	// Check For Low Res;
	if(gc.HighEndDevice() == true){
		useLowRes = false;
		if(DebugMode.DEBUG)
		Debug.Log("Using High Res Bugs");
	}else{
		useLowRes = true;	
		if(DebugMode.DEBUG)
		Debug.Log("Using Low Res Bugs");
	}

	if(forceLowRes){
		if(DebugMode.DEBUG)
		Debug.Log("Forcing Low Res Bugs");
		useLowRes = true;
	}

	if(forceHighRes){
		if(DebugMode.DEBUG)
		Debug.Log("Forcing High Res Bugs");
		useLowRes = false;
	}

	// StartCoroutine runs InitPools up to its first yield at once, so the pool arrays exist when
	// Start returns even though filling them takes many frames.
	if(usePools)
	StartCoroutine( InitPools() );

}


public void EnableTrails(){
	enableTrails = true;
}

public void DisableTrails(){
	enableTrails = false;
}

/// <summary>
/// Destroys every pooled object, then empties all seven arrays. It assumes the arrays exist, which
/// InitPools ensures before calling it.
/// </summary>
public void ClearPools(){
	foreach(GameObject tempFly in normalFlyPool){
		Destroy(tempFly);	
	}

	foreach(GameObject tempFly in normalFlyTwoPool){
		Destroy(tempFly);	
	}

	foreach(GameObject tempFly in normalFlyThreePool){
		Destroy(tempFly);	
	}

	foreach(GameObject tempFly in fastFlyPool){
		Destroy(tempFly);	
	}

	foreach(GameObject tempFly in shieldFlyPool){
		Destroy(tempFly);	
	}

	foreach(GameObject tempFly in badFlyPool){
		Destroy(tempFly);	
	}

	normalFlyPool.Clear();
	normalFlyTwoPool.Clear();
	normalFlyThreePool.Clear();
	fastFlyPool.Clear();
	shieldFlyPool.Clear();
	badFlyPool.Clear();
	masterPool.Clear();
}	

public void IncrementActiveFlyCount(){
	activeFlyCount++;	
}

public void DecrementActiveFlyCount(){
	activeFlyCount--;	
}

public void IncrementActiveBugCount(){
	activeBugCount++;	
}

public void DecrementActiveBugCount(){
	activeBugCount--;	
}

public int GetActiveFlyCount(){
	return activeFlyCount;
}

public int GetActiveBugCount(){
	return activeBugCount;
}

/// <summary>
/// Sum of the two caller-kept counters; cheaper than GetNumActiveFlies, which scans every pooled
/// object.
/// </summary>
public int AIQuickCount(){
	return (activeBugCount + activeFlyCount);	
}	

/// <summary>
/// Counts pooled objects that are active and not fading out. Objects made by CreateFly are not in
/// masterPool, so they are not counted. The elapsed real time is logged in debug mode.
/// </summary>
public int GetNumActiveFlies(bool _includeBomb){
	float tTimeStart = Time.realtimeSinceStartup;

	FlyControl fC;
	int activeCount = 0;

	foreach(GameObject enemy in masterPool){
		fC = enemy.GetComponent(typeof(FlyControl)) as FlyControl;

		if(fC.isActive && fC.doFadeOut == false)
		activeCount++;
	}

	float tTimeEnd = Time.realtimeSinceStartup;
	if(DebugMode.DEBUG)
	Debug.Log("AI:GetNumActiveFliesTimeElapsed: " + (tTimeEnd - tTimeStart));
	return activeCount;
}	

/// <summary>
/// Adds poolIncrementAmount objects of one type, built the same way as in InitPools. A type with no
/// branch here, such as MultiplierFly, adds nothing.
/// </summary>
public void IncreasePools( EFlyType _enemyType ){
	if(DebugMode.DEBUG)
	Debug.LogWarning("INCREASE POOL SIZE: " + _enemyType);

	int i = 0;
	GameObject enemy;

	Vector3 startPos = new Vector3(-10,-200,0);

	if(_enemyType == EFlyType.NormalFly){
		for(i = 0; i < poolIncrementAmount; i++){
			if(useLowRes)
			enemy = (GameObject)Instantiate(normalFlyLOWRES,startPos,Quaternion.identity);
			else
			enemy = (GameObject)Instantiate(normalFly,startPos,Quaternion.identity);

			// PreviousStart is sent right after instantiation, before getFly ever hands the object
			// out.
			enemy.SendMessage("PreviousStart");

			enemy.name = "NormalFly";
			enemy.tag = "Fly";
		
			normalFlyPool.Add(enemy);
			masterPool.Add(enemy);
		}
	}

	if(_enemyType == EFlyType.NormalFlyTwo){
		for(i = 0; i < poolIncrementAmount; i++){
			if(useLowRes)
			enemy = (GameObject)Instantiate(normalFlyTwoLOWRES,startPos,Quaternion.identity);
			else
			enemy = (GameObject)Instantiate(normalFlyTwo,startPos,Quaternion.identity);

			enemy.SendMessage("PreviousStart");
			enemy.name = "NormalFlyTwo";
			enemy.tag = "Fly";

			normalFlyTwoPool.Add(enemy);
			masterPool.Add(enemy);
		}
	}

	if(_enemyType == EFlyType.NormalFlyThree){
		for(i = 0; i < poolIncrementAmount; i++){
			if(useLowRes)
			enemy = (GameObject)Instantiate(normalFlyThreeLOWRES,startPos,Quaternion.identity);
			else
			enemy = (GameObject)Instantiate(normalFlyThree,startPos,Quaternion.identity);

			enemy.SendMessage("PreviousStart");

			enemy.name = "NormalFlyThree";
			enemy.tag = "Fly";
		
			normalFlyThreePool.Add(enemy);
			masterPool.Add(enemy);
		}
	}

	if(_enemyType == EFlyType.FastFly){
		for(i = 0; i < poolIncrementAmount; i++){
			if(useLowRes)
			enemy = (GameObject)Instantiate(fastFlyLOWRES,startPos,Quaternion.identity);
			else
			enemy = (GameObject)Instantiate(fastFly,startPos,Quaternion.identity);

			enemy.SendMessage("PreviousStart");

			enemy.name = "FastFly";
			enemy.tag = "Fly";
		
			fastFlyPool.Add(enemy);
			masterPool.Add(enemy);
		}
	}

	if(_enemyType == EFlyType.ShieldFly){
		for(i = 0; i < poolIncrementAmount; i++){
			if(useLowRes)
			enemy = (GameObject)Instantiate(shieldFlyLOWRES,startPos,Quaternion.identity);
			else
			enemy = (GameObject)Instantiate(shieldFly,startPos,Quaternion.identity);

			enemy.SendMessage("PreviousStart");

			enemy.name = "ShieldFly";
			enemy.tag = "Fly";
		
			shieldFlyPool.Add(enemy);
			masterPool.Add(enemy);
		}
	}

	if(_enemyType == EFlyType.BadFly){
		for(i = 0; i < poolIncrementAmount; i++){
			// BadFly has a single prefab and takes no resolution choice. It is tagged Bug, while
			// the other pooled types are tagged Fly.
			enemy = (GameObject)Instantiate(badFly,startPos,Quaternion.identity);
			enemy.SendMessage("PreviousStart");

			enemy.name = "BadFly";
			enemy.tag = "Bug";
		
			badFlyPool.Add(enemy);
			masterPool.Add(enemy);
		}
	}
}

/// <summary>
/// Counts only pooled objects; InitPools uses it to decide whether old pools must be cleared.
/// </summary>
public int getTotalEnemyBufferCount(){
	return masterPool.length;
}

public void ResetCounters(){
	if(DebugMode.DEBUG)
	Debug.Log("ActiveEntitiesCount(AI QuickCount): " + AIQuickCount());

	if(DebugMode.DEBUG)
	Debug.Log("Resetting AIQuickCount Numbers");

	activeFlyCount = 0;
	activeBugCount = 0;
}

public IEnumerator InitPools(){

	if(DebugMode.DEBUG)
	Debug.Log("AIDirector: InitPools");

	// Zeroing the counters here means a reinitialization also resets AIQuickCount.
	ResetCounters();

	if(!usePools){
		if(DebugMode.DEBUG)
		Debug.Log("Pools Disabled By Settings");
		yield break;
	}

	// Arrays kept from an earlier run are reused, and only missing ones are created.
	if(normalFlyPool == null )
		normalFlyPool = new Array();

	if(normalFlyTwoPool == null )
		normalFlyTwoPool = new Array();

	if(normalFlyThreePool == null )
		normalFlyThreePool = new Array();

	if(fastFlyPool == null )
		fastFlyPool = new Array();

	if(shieldFlyPool == null )
		shieldFlyPool = new Array();

	if(badFlyPool == null )
		badFlyPool = new Array();

	if(masterPool == null )
		masterPool = new Array();


	// On a second run the old objects are destroyed first, so the pools are rebuilt at their set
	// sizes rather than doubled.
	if(getTotalEnemyBufferCount() > 0)
	ClearPools();

	int i = 0;
	
	GameObject enemy;

	Vector3 startPos = new Vector3(-10,-200,0);
	
	for(i = 0; i < normalFlyPoolSize; i++){
		if(useLowRes)
		enemy = (GameObject)Instantiate(normalFlyLOWRES,startPos,Quaternion.identity);
		else
		enemy = (GameObject)Instantiate(normalFly,startPos,Quaternion.identity);

		enemy.SendMessage("PreviousStart");

		enemy.name = "NormalFly";
		enemy.tag = "Fly";
		
		normalFlyPool.Add(enemy);
		masterPool.Add(enemy);
		// Yields one frame per object, so building the pools spreads the cost across frames
		// instead of stalling one.
		yield return null;
	}

	for(i = 0; i < normalFlyTwoPoolSize; i++){
		if(useLowRes)
		enemy = (GameObject)Instantiate(normalFlyTwoLOWRES,startPos,Quaternion.identity);
		else
		enemy = (GameObject)Instantiate(normalFlyTwo,startPos,Quaternion.identity);

		enemy.SendMessage("PreviousStart");

		enemy.name = "NormalFlyTwo";
		enemy.tag = "Fly";
		
		normalFlyTwoPool.Add(enemy);
		masterPool.Add(enemy);
		yield return null;
	}

	for(i = 0; i < normalFlyThreePoolSize; i++){
		if(useLowRes)
		enemy = (GameObject)Instantiate(normalFlyThreeLOWRES,startPos,Quaternion.identity);
		else
		enemy = (GameObject)Instantiate(normalFlyThree,startPos,Quaternion.identity);

		enemy.SendMessage("PreviousStart");

		enemy.name = "NormalFlyThree";
		enemy.tag = "Fly";
		
		normalFlyThreePool.Add(enemy);
		masterPool.Add(enemy);
		yield return null;
	}

	for(i = 0; i < fastFlyPoolSize; i++){
		if(useLowRes)
		enemy = (GameObject)Instantiate(fastFlyLOWRES,startPos,Quaternion.identity);
		else
		enemy = (GameObject)Instantiate(fastFly,startPos,Quaternion.identity);

		enemy.SendMessage("PreviousStart");

		enemy.name = "FastFly";
		enemy.tag = "Fly";
		
		fastFlyPool.Add(enemy);
		masterPool.Add(enemy);
		yield return null;
	}

	for(i = 0; i < shieldFlyPoolSize; i++){
		if(useLowRes)
		enemy = (GameObject)Instantiate(shieldFlyLOWRES,startPos,Quaternion.identity);
		else
		enemy = (GameObject)Instantiate(shieldFly,startPos,Quaternion.identity);

		enemy.SendMessage("PreviousStart");

		enemy.name = "ShieldFly";
		enemy.tag = "Fly";
		
		shieldFlyPool.Add(enemy);
		masterPool.Add(enemy);
		yield return null;
	}

	for(i = 0; i < badFlyPoolSize; i++){
		enemy = (GameObject)Instantiate(badFly,startPos,Quaternion.identity);
		enemy.SendMessage("PreviousStart");

		enemy.name = "BadFly";
		enemy.tag = "Bug";
		
		badFlyPool.Add(enemy);
		masterPool.Add(enemy);
		yield return null;
	}

	if(DebugMode.DEBUG)
	Debug.Log("AI: FINISHED POOL INIT");
}

// get an item from the pool
public GameObject getFly(EFlyType _flyType){

	// Each case scans its pool for the first inactive object, marks it active and runs InitFly. If
	// all are active, the case breaks out of the switch to grow the pool. Example: with all 15
	// NormalFly objects active and poolIncrementAmount 1, IncreasePools adds a 16th, and the
	// recursive call returns it.
	switch(_flyType){
		case EFlyType.NormalFly:
		foreach(GameObject enemy in normalFlyPool){
		FlyControl fC = enemy.GetComponent(typeof(FlyControl)) as FlyControl;
		if(!fC.IsActive()){
			fC.SetActive( true );
			InitFly(fC);

			return enemy;
		}
	}
		break;

		case EFlyType.NormalFlyTwo:
		foreach(GameObject enemy in normalFlyTwoPool){
		FlyControl fC = enemy.GetComponent(typeof(FlyControl)) as FlyControl;
		if(!fC.IsActive()){
			fC.SetActive( true );
			InitFly(fC);

			return enemy;
		}
	}
		break;

		case EFlyType.NormalFlyThree:
		foreach(GameObject enemy in normalFlyThreePool){
		FlyControl fC = enemy.GetComponent(typeof(FlyControl)) as FlyControl;
		if(!fC.IsActive()){
			fC.SetActive( true );
			InitFly(fC);

			return enemy;
		}
	}
		break;

		case EFlyType.FastFly:
		foreach(GameObject enemy in fastFlyPool){
		FlyControl fC = enemy.GetComponent(typeof(FlyControl)) as FlyControl;
		if(!fC.IsActive()){
			fC.SetActive( true );
			InitFly(fC);

			return enemy;
		}
	}
		break;

		case EFlyType.ShieldFly:
		foreach(GameObject enemy in shieldFlyPool){
		FlyControl fC = enemy.GetComponent(typeof(FlyControl)) as FlyControl;
		if(!fC.IsActive()){
			fC.SetActive( true );
			InitFly(fC);

			return enemy;
		}
	}
		break;

		case EFlyType.BadFly:
		foreach(GameObject enemy in badFlyPool){
		FlyControl fC = enemy.GetComponent(typeof(FlyControl)) as FlyControl;
		if(!fC.IsActive()){
			fC.SetActive( true );
			InitFly(fC);

			return enemy;
		}


	}
		break;

		default:
		// A type with no pool here is created outright.
		return CreateFly(_flyType);
	}

	// else increase pool
	IncreasePools(_flyType);

	// call getter recursively
	GameObject retVal;
	// Retry after growing the pool. This recursion depends on IncreasePools adding at least one
	// inactive fly for this type. With poolIncrementAmount at 0 nothing is added and the call
	// recurses again without end.
	retVal = getFly(_flyType);

	if(retVal == null){
	if(DebugMode.DEBUG)
	Debug.LogWarning ("WARNING : No Flies available!");
	}

	return retVal;
}

/// <summary>
/// Makes a standalone object that joins no pool. Unlike the pooled path, it sets flyType on the
/// FlyControl and calls PreviousStart directly. MultiplierFly uses a prefab held by GameControl and
/// is tagged BonusBug.
/// </summary>
public GameObject CreateFly(EFlyType _flyType){
	Vector3 startPos = new Vector3(-10,-100,0);

	GameObject prefab = null;

	string enemyTag = null;//tag

	GameObject spawnObj = null;//instatiated object

	if(_flyType == EFlyType.NormalFly){
		if(useLowRes)
		prefab = normalFlyLOWRES;
		else
		prefab = normalFly;

		enemyTag = "Fly";
	}else if(_flyType == EFlyType.NormalFlyTwo){
		if(useLowRes)
		prefab = normalFlyTwoLOWRES;
		else
		prefab = normalFlyTwo;

		enemyTag = "Fly";
	}else if(_flyType == EFlyType.NormalFlyThree){
		if(useLowRes)
		prefab = normalFlyThreeLOWRES;
		else
		prefab = normalFlyThree;

		enemyTag = "Fly";
	}else if(_flyType == EFlyType.FastFly){
		if(useLowRes)
		prefab = fastFlyLOWRES;
		else
		prefab = fastFly;

		enemyTag = "Fly";
	}else if(_flyType == EFlyType.ShieldFly){
		if(useLowRes)
		prefab = shieldFlyLOWRES;
		else
		prefab = shieldFly;

		enemyTag = "Fly";
	}else if(_flyType == EFlyType.BadFly){
		prefab = badFly;
		enemyTag = "Bug";
	}else if(_flyType == EFlyType.MultiplierFly){
		prefab = gc.bonusBug;
		enemyTag = "BonusBug";
	}else{
		if(DebugMode.DEBUG)
		Debug.LogError("Unknown Fly Type");
		// There is no prefab for a type outside the seven branches, so nothing is spawned.
		return null;
	}

	spawnObj = (GameObject)Instantiate(prefab,startPos,Quaternion.identity);

	// GenerateNamesTable has an entry for each of the seven types that reach this point, so the
	// name is always found here.
	spawnObj.name = GetNameFromType(_flyType);
	spawnObj.tag = enemyTag;

	FlyControl tFlyScript = spawnObj.GetComponent(typeof(FlyControl)) as FlyControl;
	tFlyScript.flyType = _flyType;

	tFlyScript.PreviousStart();

	tFlyScript.SetActive( true );
	InitFly(tFlyScript);

	return spawnObj;
}

/// <summary>
/// Trail state is set from enableTrails each time an object is handed out, so EnableTrails or
/// DisableTrails affects only flies spawned afterward. PreInit runs after the trail is set.
/// </summary>
public void InitFly(FlyControl _fly){
	if(enableTrails)
	_fly.EnableTrail();
	else
	_fly.DisableTrail();

	_fly.PreInit();
	
}

/// <summary>
/// Only the next Spawn of an eligible type carries the pack. Calling this again before then just
/// replaces the amount.
/// </summary>
public void SpawnCoinPackBug( int _amount ){
	spawnCoinPack = true;
	coinPackAmount = _amount;
}

public GameObject Spawn( EFlyType _enemytype ){

	GameObject spawnObj = null;

	// MultiplierFly has no pool, so it is always made fresh even with pools on; with usePools off,
	// every type is made fresh.
	if(usePools && _enemytype != EFlyType.MultiplierFly)
	spawnObj = getFly(_enemytype);
	else
	spawnObj = CreateFly(_enemytype);


	//check for special bugs
	//really quick & hacky bug check right now
	//bugs are hardcoded
	if(spawnCoinPack && _enemytype != EFlyType.BadFly && _enemytype != EFlyType.MultiplierFly && _enemytype != EFlyType.ExploderFly && _enemytype != EFlyType.FreezeFly){
		// Cleared first so that only this one spawn gets the pack. Example: after
		// SpawnCoinPackBug(50), Spawn(BadFly) leaves the request waiting, and the next
		// Spawn(NormalFly) takes it, placing the visual at (-1.53,-4.5,0) and sending
		// CoinPackAmount 50.
		spawnCoinPack = false;

		//spawn visual
		GameObject visObj = Instantiate (coinPackVisual) as GameObject;
		visObj.name = "CoinPackVisual";

		//give it to fly as child
		visObj.transform.parent = spawnObj.transform;

		//reposition it...this is super hacky...should be based off sprite
		Vector3 pos = new Vector3();

		// Offsets are local to the fly because the visual is parented first. An eligible type with
		// no case here keeps the visual at the fly's origin.
		switch(_enemytype){
			case EFlyType.NormalFly:
			pos = new Vector3(-1.53f,-4.5f,0);
			break;

			case EFlyType.NormalFlyTwo:
			pos = new Vector3(-1.12f,-4.34f,0);
			break;

			case EFlyType.NormalFlyThree:
			pos = new Vector3(-0.68f,-3.47f,0);
			break;

			case EFlyType.FastFly:
			pos = new Vector3(-0.65f,-3.52f,0);
			break;

			case EFlyType.ShieldFly:
			pos = new Vector3(0.855f,-2.77f,0);
			break;
		}
		
		visObj.transform.localPosition = pos;

		//yea bug is carrying coin pack & how many coin packs
		spawnObj.SendMessage("IsCarryingCoinPack",true);
		spawnObj.SendMessage("CoinPackAmount",coinPackAmount);

		//use this for visiblity toggling
		spawnObj.SendMessage("SetVisual",visObj);

	}

	return spawnObj;
}

/// <summary>
/// Returns null for a type not in flyNames, for example any type beyond the seven added in
/// GenerateNamesTable.
/// </summary>
public string GetNameFromType( EFlyType _type ){
	return flyNames[_type] as string;
}

public void Main () {
	
}
}
