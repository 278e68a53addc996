/*
 * addVertex builds the tongue from drag points, keeping only points at least minVertexDistance
 * apart and capping the total length at maxTongueLength. After doRetractTongue, Update shortens it
 * from the tip at retractSpeed units per second. AmIHitByTongue records which segment each object
 * was caught on, Retract carries caught objects with the tip, and FinishDrag eats them once only
 * the mouth point is left. Eating a fly updates stats and combo data, and a multiplier fly sets
 * scoreMultiplier for multiplierDuration seconds.
 */
using UnityEngine;
using System.Collections.Generic;

// The frog's tongue ("Tongue"): a line of world points from the mouth along the player's drag, drawn by the
// Main line on this object. What it touches is caught, follows the tip back and is eaten when the tongue is in.
// Drags that eat two or more flies are combos; combos in a row raise the speed level until one times out.
[System.Serializable]
public class TongueControl : MonoBehaviour {
	
	public float maxTongueLength = 60f;
	public float minVertexDistance = 0.5f;
	public float retractSpeed = 200f;
	
	/// <summary>
	/// totalDragCount rises at each drag's first vertex, and missedDragCount when a drag ends with
	/// nothing caught. ResetTongue zeroes both, but InitTongue does not.
	/// </summary>
	public int totalDragCount;
	public int missedDragCount;
	
	public int numCombosInARow;
	/// <summary>
	/// The timeout only runs while this is set and a combo is in a row. DoCombo restarts it, so
	/// combos must come within comboTimeOutDuration of each other to keep the level.
	/// </summary>
	public bool runComboTimer;
	public float comboTimeOutTimer;
	public float comboTimeOutDuration = 4f;
	public Combo[] comboPopups = new Combo[0];
	
	public int speedLevel;
	public int maxSpeedLevel = 4;
	/// <summary>
	/// Each speed level adds speedStep to the time scale: level 3 with step 0.1 gives 1.3.
	/// </summary>
	public float speedStep = 0.1f;
	
	public float bonusBugMultiplier = 2f;
	public float multiplierDuration = 10f;
	public float scoreMultiplier = 1f;
	
	private Main line;
	private float length;
	private bool dragging;
	private bool retracting;
	private List<GameObject> caught = new List<GameObject>();
	/// <summary>
	/// Parallel to caught: caughtAt[i] is the first point of the segment where caught[i] was hit.
	/// </summary>
	private List<int> caughtAt = new List<int>();
	private List<Vector3> flyPositions = new List<Vector3>();
	/// <summary>
	/// dragCatches counts the flies eaten this drag. sameFlyCombo stays true only while each eaten
	/// fly matches the type of the one before it.
	/// </summary>
	private int dragCatches;
	private bool sameFlyCombo;
	private EFlyType comboFlyType;
	private float multiplierTimer;
	
	private GameControl gc;
	private FrogControl frog;
	private StatsManager sm;
	private AudioManager am;
	
	/// <summary>
	/// Each named object must exist when this component wakes, or GetComponent is called on null
	/// and throws.
	/// </summary>
	void Awake(){
		line = (Main)GetComponent(typeof(Main));
		gc = (GameControl)GameObject.Find("GameControl").GetComponent(typeof(GameControl));
		frog = (FrogControl)GameObject.Find("FrogOne").GetComponent(typeof(FrogControl));
		sm = (StatsManager)GameObject.Find("_StatsManager").GetComponent(typeof(StatsManager));
		am = (AudioManager)GameObject.Find("__AudioManager").GetComponent(typeof(AudioManager));
	}
	
	void Update(){
		if(retracting)
			Retract(retractSpeed * Time.deltaTime);
		
		if(runComboTimer && numCombosInARow > 0){
			comboTimeOutTimer += Time.deltaTime;
			// A timeout drops the speed straight to level 0, not one step down.
			if(comboTimeOutTimer > comboTimeOutDuration){
				numCombosInARow = 0;
				comboTimeOutTimer = 0;
				am.PlayFX(AudioFX.LevelDown, 1f);
				SetSpeedLevel(0);
			}
		}
		
		if(multiplierTimer > 0){
			multiplierTimer -= Time.deltaTime;
			if(multiplierTimer <= 0)
				scoreMultiplier = 1f;
		}
	}
	
	/// <summary>
	/// Clears the current drag, dropping caught objects uneaten. Counters and the score multiplier
	/// are kept.
	/// </summary>
	public void InitTongue(){
		dragging = false;
		retracting = false;
		caught.Clear();
		caughtAt.Clear();
		line.RemoveAllPoints();
		length = 0;
		line.SetNormalTexture();
	}
	
	public void ResetTongue(){
		InitTongue();
		totalDragCount = 0;
		missedDragCount = 0;
		multiplierTimer = 0;
		scoreMultiplier = 1f;
	}
	
	// The first vertex of a drag starts the tongue at the mouth (this object's position, on the z = 0 plane).
	public void addVertex(Vector3 _vertex){
		// Points are ignored while retracting, so a new drag can only start after FinishDrag.
		if(retracting)
			return;
		if(!dragging){
			dragging = true;
			totalDragCount++;
			dragCatches = 0;
			flyPositions.Clear();
			length = 0;
			line.RemoveAllPoints();
			line.AddPoint(new Vector3(transform.position.x, transform.position.y, 0));
		}
		if(IsTongueLengthAtMaximum())
			return;
		Vector3 last = line.points[line.GetNumPoints() - 1];
		float dist = Vector3.Distance(last, _vertex);
		// Skipping close points keeps segments at least minVertexDistance long. When that is above
		// zero, it also keeps the division below off zero.
		if(dist < minVertexDistance)
			return;
		if(length + dist >= maxTongueLength){
			// The point is cut back to fill the remaining length. With length 58, a maximum of 60
			// and a 5-unit step, it lands 2/5 of the way and length becomes exactly 60.
			_vertex = Vector3.Lerp(last, _vertex, (maxTongueLength - length) / dist);
			length = maxTongueLength;
		}
		else
			length += dist;
		line.AddPoint(_vertex);
	}
	
	public bool IsTongueLengthAtMaximum(){
		return length >= maxTongueLength;
	}
	
	public void doRetractTongue(){
		if(!dragging)
			return;
		dragging = false;
		retracting = true;
	}
	
	public bool NoMissedDrags(){
		return missedDragCount == 0;
	}
	
	// Hit when the object (x, y) lies within _hitDistance of a segment of the tongue; the object is then caught.
	public bool AmIHitByTongue(GameObject _obj, float _hitDistance){
		Vector3 pos = _obj.transform.position;
		// With fewer than two points there is no segment, so nothing is hit.
		for(int i = 0; i < line.GetNumPoints() - 1; i++){
			if(SegmentDistance(pos, line.points[i], line.points[i + 1]) <= _hitDistance){
				caught.Add(_obj);
				// Only the first matching segment from the mouth is recorded. The object follows
				// the tip once retraction reaches that segment.
				caughtAt.Add(i);
				return true;
			}
		}
		return false;
	}
	
	// Angle in degrees of the tongue's last segment.
	public float GetTongueAngle(){
		int pointCount = line.GetNumPoints();
		if(pointCount < 2)
			return 0;
		Vector3 dir = line.points[pointCount - 1] - line.points[pointCount - 2];
		// 57.29578 converts radians to degrees: pointing right gives 0 and pointing up gives 90.
		return Mathf.Atan2(dir.y, dir.x) * 57.29578f;
	}
	
	public void UpdateComboData(GameObject _fly){
		// The object must carry FlyControl. Types not listed below only count toward
		// TotalBugsEaten.
		EFlyType type = ((FlyControl)_fly.GetComponent(typeof(FlyControl))).flyType;
		sm.Add(EStat.TotalBugsEaten, 1);
		switch(type){
		case EFlyType.NormalFly:
			sm.Add(EStat.NormalFly, 1);
			break;
		case EFlyType.NormalFlyTwo:
			sm.Add(EStat.NormalFlyTwo, 1);
			break;
		case EFlyType.NormalFlyThree:
			sm.Add(EStat.NormalFlyThree, 1);
			break;
		case EFlyType.FastFly:
			sm.Add(EStat.FastFly, 1);
			break;
		case EFlyType.ShieldFly:
			sm.Add(EStat.StrongFly, 1);
			break;
		case EFlyType.ExploderFly:
			sm.Add(EStat.ExploderBug, 1);
			break;
		case EFlyType.MultiplierFly:
			sm.Add(EStat.MultiplierBug, 1);
			scoreMultiplier = bonusBugMultiplier;
			multiplierTimer = multiplierDuration;
			break;
		}
		// The first catch of a drag sets this to true. Each later catch keeps it true only if its
		// type matches the previous one, so Normal, Normal, Fast ends false.
		sameFlyCombo = dragCatches == 0 || (sameFlyCombo && type == comboFlyType);
		comboFlyType = type;
		dragCatches++;
	}
	
	public void AddFlyPosition(Vector3 _position){
		flyPositions.Add(_position);
	}
	
	// Shortens the tongue from the tip; caught objects ride the tip once it has come back to where they were caught.
	void Retract(float _step){
		// Removes whole segments no longer than the remaining step, then cuts the next one
		// partway. With tip segments of 3 and 4 and a step of 5, the 3-unit segment goes and the
		// tip moves 2 units along the next one. The mouth point always stays.
		while(_step > 0 && line.GetNumPoints() > 1){
			int tip = line.GetNumPoints() - 1;
			float dist = Vector3.Distance(line.points[tip - 1], line.points[tip]);
			if(dist <= _step){
				line.RemovePoint();
				_step -= dist;
				length -= dist;
			}
			else{
				line.UpdatePoint(tip, Vector3.Lerp(line.points[tip], line.points[tip - 1], _step / dist));
				length -= _step;
				_step = 0;
			}
		}
		int last = line.GetNumPoints() - 1;
		for(int i = 0; i < caught.Count; i++){
			// This object's segment now ends at the tip, so the object rides on the tip.
			if(caughtAt[i] + 1 >= last){
				Vector3 pos = caught[i].transform.position;
				// Only x and y follow the tip; each object keeps its own z.
				caught[i].transform.position = new Vector3(line.points[last].x, line.points[last].y, pos.z);
			}
		}
		// When only the mouth point remains, the drag is over.
		if(last <= 0)
			FinishDrag();
	}
	
	void FinishDrag(){
		retracting = false;
		line.RemoveAllPoints();
		length = 0;
		// A caught freeze clock also counts as a catch, so the drag is not counted as missed.
		if(caught.Count == 0)
			missedDragCount++;
		for(int i = 0; i < caught.Count; i++)
			Eat(caught[i]);
		caught.Clear();
		caughtAt.Clear();
		// Only flies raise dragCatches, through UpdateComboData in Eat, so freeze clocks never
		// make a combo.
		if(dragCatches > 1)
			DoCombo();
	}
	
	void Eat(GameObject _obj){
		FlyControl fly = (FlyControl)_obj.GetComponent(typeof(FlyControl));
		// Any caught object without FlyControl is handled as a freeze clock. It must carry
		// FreezeClockControl, and it adds no score.
		if(fly == null){
			sm.Add(EStat.FreezeClock, 1);
			((FreezeClockControl)_obj.GetComponent(typeof(FreezeClockControl))).Sleep();
			return;
		}
		frog.IncrementScore();
		UpdateComboData(_obj);
		AddFlyPosition(_obj.transform.position);
		fly.DisableRendering();
		fly.FadeOut();
	}
	
	void DoCombo(){
		numCombosInARow++;
		comboTimeOutTimer = 0;
		sm.Add(EStat.Combos, 1);
		if(sameFlyCombo)
			sm.Add(EStat.SameFlyCombos, 1);
		am.PlayFX(sameFlyCombo ? AudioFX.SameColorCombo : AudioFX.Combo, 1f);
		// Combos in a row raise the level up to maxSpeedLevel: the third gives level 3, and the
		// sixth still gives 4 by default.
		SetSpeedLevel(System.Math.Min(numCombosInARow, maxSpeedLevel));
		
		Vector3 pos = Vector3.zero;
		foreach(Vector3 flyPos in flyPositions)
			pos += flyPos;
		// Averages the eaten flies' positions, so flies at (0,0) and (4,2) place the popup at
		// (2,1).
		pos = pos * (1f / flyPositions.Count);
		foreach(Combo popup in comboPopups){
			// The first idle popup shows the combo. If every popup is busy, none is shown.
			if(!popup.IsActive()){
				popup.DoCombo(dragCatches, pos);
				break;
			}
		}
	}
	
	void SetSpeedLevel(int _level){
		speedLevel = _level;
		gc.speedClock.SetTargetSpeed(_level);
		gc.UpdateTimeScale(1f + _level * speedStep);
	}
	
	/// <summary>
	/// Distance in the x-y plane from _p to the nearest point of segment ab, where t is the
	/// projection clamped to 0..1 and a zero-length segment measures to _a. For a=(0,0), b=(10,0)
	/// and p=(12,3), t=1.2 clamps to 1, giving sqrt(13), about 3.6.
	/// </summary>
	float SegmentDistance(Vector3 _p, Vector3 _a, Vector3 _b){
		float dx = _b.x - _a.x;
		float dy = _b.y - _a.y;
		float lenSqr = dx * dx + dy * dy;
		float t = lenSqr > 0 ? ((_p.x - _a.x) * dx + (_p.y - _a.y) * dy) / lenSqr : 0;
		t = System.Math.Max(0f, System.Math.Min(1f, t));
		float ex = _a.x + t * dx - _p.x;
		float ey = _a.y + t * dy - _p.y;
		return (float)System.Math.Sqrt(ex * ex + ey * ey);
	}
}
