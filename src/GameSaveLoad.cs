/*
 * Saves and loads level wave layouts as XML files under Application.persistentDataPath.
 * SaveLevelData walks battleList's blocks, sequences, squadrons and formations, appends every
 * count and value as a string to one flat list in myData, serializes myData into _data and writes
 * it to a numbered file. LoadLevelData reads that file back into _data, deserializes it, and takes
 * values off the front of the same list in the same order, rebuilding the layout through
 * levelEdit. _data is the shared buffer between the file methods and the serializer. Awake must
 * run before any path is built, because it sets _FileLocation. A separate pair of methods reads
 * and writes the objectives text under its own fixed file name.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class GameSaveLoad : MonoBehaviour {
	Rect _Save, _Load, _SaveMSG, _LoadMSG;
	/// <summary>
	/// Every level file path is _FileLocation + "/" + _FileName + number + _FileNameExt, so level 3
	/// maps to .../WaveData3.xml.
	/// </summary>
	string _FileLocation, _FileName="WaveData", _FileNameExt=".xml";
	
	public GameObject _Player;	
	public string _PlayerName = "Joe Schmoe";
	
	public BattleList battleList;
	public LevelEditor levelEdit;
	
	private ObjectivesInfo myObjectives;
	/// <summary>
	/// Holds the objectives file text; LoadObjectivesXML fills it and CreateObjectivesXML writes it
	/// back unchanged.
	/// </summary>
	string _objXMLDataString = string.Empty;
	string objectivesFileName = "ObjectivesData.xml";
	
	/// <summary>
	/// Carries the whole XML text between the serializer and the file methods: SaveLevelData fills
	/// it before CreateXML writes it, and LoadXML fills it before LoadLevelData deserializes it.
	/// </summary>
	string _data = string.Empty;
	Vector3 VPosition;
	
	/// <summary>
	/// Sets the save folder and creates a fresh UserData; the save and load methods depend on both,
	/// so they must not run before Awake.
	/// </summary>
	public void Awake(){

		_Save 	 = new Rect(10, 80, 100, 20);
		_Load 	 = new Rect(10, 100, 100, 20);
		_SaveMSG = new Rect(10, 120, 200, 40);
		_LoadMSG = new Rect(10, 140, 200, 40);
		_FileLocation = Application.persistentDataPath ;
		myData = new UserData();
		myData.Init();
	}	
	private UserData myData;
	/// <summary>
	/// Returns false only when the level file is missing. An existing file returns true even when
	/// its text is empty, and levelEdit's game object is destroyed in either true case. _levelNum
	/// must print as an integer, or int.Parse throws.
	/// </summary>
	public bool LoadLevelData(object _levelNum){
		
		if (DebugMode.DEBUG) Debug.Log("LoadXML : Attempting : " + _levelNum);
		if(LoadXML(int.Parse(_levelNum.ToString()))){			
			if(_data.ToString() != string.Empty){			
				// The list is consumed strictly front to back, so these reads must match
				// SaveLevelData's write order: block count; per block a sequence count; per
				// sequence a squadron count; per squadron its speed and formation count; per
				// formation its points, flies and speed; and finally the game speed.
				myData = (UserData)DeserializeObject(_data);
				
				int _iTotalBlocks = int.Parse(myData._iUser.myData.Shift().ToString() );							
				
				for(int iBlock = 0; iBlock < _iTotalBlocks; iBlock++ ){
				
					levelEdit.AddBlock();				
					
					int _iTotalSequences = int.Parse(myData._iUser.myData.Shift().ToString() );
					
					for(int iSeqNum = 0; iSeqNum < _iTotalSequences; iSeqNum++){
						
						levelEdit.AddSequence(iBlock);
						
						
						int _iTotalSquadrons = int.Parse(myData._iUser.myData.Shift().ToString() );
						
						
						for(int iSquadNum = 0; iSquadNum < _iTotalSquadrons; iSquadNum++){
							
							levelEdit.AddSquadron(iBlock, iSeqNum);
							
							float _fSquadSpeed = float.Parse(myData._iUser.myData.Shift().ToString() );
							
							levelEdit.SetSquadronSpeed(iBlock, iSeqNum, iSquadNum, _fSquadSpeed);
							
							int _iTotalFormations = int.Parse(myData._iUser.myData.Shift().ToString() );
							
							for(int iFormNum = 0; iFormNum < _iTotalFormations; iFormNum++){
								
								levelEdit.AddFormation(iBlock, iSeqNum, iSquadNum);
								
								int _iPointAmount = int.Parse(myData._iUser.myData.Shift().ToString() );								
								
								// Each point takes four values: x, y, z and time.
								for(int iPoint = 0; iPoint < _iPointAmount; iPoint++){
									
									Vector3 _pos = new Vector3();
									_pos.x = float.Parse(myData._iUser.myData.Shift().ToString() );
									_pos.y = float.Parse(myData._iUser.myData.Shift().ToString() );
									_pos.z = float.Parse(myData._iUser.myData.Shift().ToString() );
									
									float _time = float.Parse(myData._iUser.myData.Shift().ToString() );							
									
									// The first point gets an extra copy added before it, pushed 3
									// units further from x = 0. A first point at x = -5 adds a
									// point at -8, and one at x = 2 adds one at 5; x = 0 counts as
									// positive.
									if(iPoint == 0){	
										Vector3 tVect = _pos;
										if(_pos.x < 0){
											tVect.x -= 3f;
											levelEdit.AddPoint(iBlock, iSeqNum, iSquadNum, iFormNum, tVect, _time );
										}else{
											tVect.x += 3f;
											levelEdit.AddPoint(iBlock, iSeqNum, iSquadNum, iFormNum, tVect, _time );
										}
									}						
										
									levelEdit.AddPoint(iBlock, iSeqNum, iSquadNum, iFormNum, _pos, _time );
											
										
									// The last point likewise gets an extra copy after it. A
									// formation with a single point therefore ends up with three
									// points: offset, original, offset.
									if(iPoint == _iPointAmount - 1){	
										Vector3 tVect = _pos;
										if(_pos.x < 0){
											tVect.x -= 3f;
											levelEdit.AddPoint(iBlock, iSeqNum, iSquadNum, iFormNum, tVect, _time );
										}else{
											tVect.x += 3f;
											levelEdit.AddPoint(iBlock, iSeqNum, iSquadNum, iFormNum, tVect, _time );
										}
									}	
								}//for iPoint

								int _iNumFlies = int.Parse(myData._iUser.myData.Shift().ToString() );
								
								// Each fly takes two values, a type and a delay, and both must be
								// read here to keep the later reads aligned.
								for(int iFlyNum = 0; iFlyNum < _iNumFlies; iFlyNum++){
									string _strType = myData._iUser.myData.Shift().ToString();
									float _fDelay = Single.Parse(myData._iUser.myData.Shift().ToString() );		
								}	//for FlyNum

								float _fPathSpeed = float.Parse(myData._iUser.myData.Shift().ToString() );
								
								levelEdit.SetFormationSpeed(iBlock, iSeqNum, iSquadNum, iFormNum, _fPathSpeed);
								
							}//for iFormNum
							
						}//for iSquadNum
						
					}//for iSeq				
				
				}//for iBlock				
								
				// The game speed is the final value in the list.
				float _fGameSpeed = float.Parse(myData._iUser.myData.Shift().ToString() );				
				levelEdit.SetGameSpeed(_fGameSpeed);
				
			}//if data != empty			
			
			Destroy(levelEdit.gameObject);	
			
			return true;
		}	
		return false;	
		
	}//LoadLevelData	
	
	
	/// <summary>
	/// Replaces the list with an empty one and rebuilds it from battleList; the game speed alone
	/// comes from levelEdit. Each value becomes a string by concatenation with string.Empty. Counts
	/// are written before their items so the loader knows how many to read.
	/// </summary>
	public void SaveLevelData(object _levelNum){
		
		myData._iUser.myData = new UnityScript.Lang.Array();
		
		AddData(string.Empty + battleList.GetNumBlocks() );
		
		
		for (int iBlock = 0; iBlock < battleList.GetNumBlocks(); iBlock++)
		{
			AddData(string.Empty + battleList.GetBlock(iBlock).GetNumSequences() );
		
			for (int iSeq = 0; iSeq < battleList.GetBlock(iBlock).GetNumSequences(); iSeq++)
			{					
				AddData(string.Empty + battleList.GetBlock(iBlock).GetSequence(iSeq).GetNumSquadrons() );
			
				for (int iSquad = 0; iSquad < battleList.GetBlock(iBlock).GetSequence(iSeq).GetNumSquadrons(); iSquad++)
				{
					
					AddData(string.Empty + battleList.GetBlock(iBlock).GetSequence(iSeq).GetSquadron(iSquad).GetSquadronSpeed() );				
					
					AddData(string.Empty + battleList.GetBlock(iBlock).GetSequence(iSeq).GetSquadron(iSquad).GetNumFormations() );
				
					for (int iPath = 0; iPath < battleList.GetBlock(iBlock).GetSequence(iSeq).GetSquadron(iSquad).GetNumFormations(); iPath++)
					{
						
						Formation path = battleList.GetBlock(iBlock).GetSequence(iSeq).GetSquadron(iSquad).GetFormation(iPath);
						
						AddData(string.Empty + path.GetPath().GetLength() );						
						
						for (int p = 0; p < path.GetPath().GetLength();++p){
							Vector3 w = path.GetPath().GetPoint(p);
							AddData(string.Empty + w.x);
							AddData(string.Empty + w.y); 
							AddData(string.Empty + w.z);
							AddData(string.Empty + path.GetPath().GetPointTime(p) );
						}
						
						AddData(string.Empty + path.GetFlies().GetFlyCount() );
					
						for(int iFly = 0; iFly < path.GetFlies().GetFlyCount(); iFly++){
							pathFly fly = path.GetFlies().GetFly(iFly);
							// The fly type is stored as its integer value.
							AddData(string.Empty + (int)fly.flyType );
							AddData(string.Empty + fly.startDelay);
						}	
						
						AddData(string.Empty + path.GetSpeed() );
						
					}//for pathCount
				}//for squadCount	
			}//for seqCount
		}//for blockCount
		
		
		AddData(string.Empty + levelEdit.GetGameSpeed() );
		
		
		// Serializes only after the whole list is built; CreateXML then replaces any earlier file
		// for this level with _data.
		_data = SerializeObject(myData);
		CreateXML(int.Parse(_levelNum.ToString()));		
		if (DebugMode.DEBUG) Debug.Log(_data);
	}//SaveLevelData	
	
	
	
	/// <summary>
	/// The parameter _data hides the field of the same name, so this appends only to the list and
	/// never touches the XML buffer.
	/// </summary>
	public void AddData(string _data){
		myData._iUser.myData.Add(_data);	  
	}
	
	public string UTF8ByteArrayToString(byte[] characters) { 
	      UTF8Encoding encoding = new UTF8Encoding(); 
	      return encoding.GetString(characters); 
	} 
	
	public byte[] StringToUTF8ByteArray(string pXmlString) { 
	      UTF8Encoding encoding = new UTF8Encoding(); 
	      return encoding.GetBytes(pXmlString); 
	}   
	
    /// <summary>
    /// Serializes as UserData whatever pObject's runtime type is. The writer encodes UTF-8 into the
    /// memory stream, and those bytes are decoded back into a string.
    /// </summary>
    public string SerializeObject(object pObject) { 
              MemoryStream memoryStream = new MemoryStream(); 
              XmlSerializer xs = new XmlSerializer(typeof(UserData)); 
              XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8); 
              xs.Serialize(xmlTextWriter, pObject); 
              memoryStream = (MemoryStream)xmlTextWriter.BaseStream; 
              return UTF8ByteArrayToString(memoryStream.ToArray()); 
    } 
	
	
    /// <summary>
    /// Reads UserData straight from the string's UTF-8 bytes; the caller casts the result.
    /// </summary>
    public object DeserializeObject(string pXmlizedString) { 
          XmlSerializer xs = new XmlSerializer(typeof(UserData)); 
          MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString)); 
          XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8); 
          return xs.Deserialize(memoryStream); 
    } 	
	
	/// <summary>
	/// Only checks that the level file exists. _fileNum is appended through its ToString, so any
	/// object that prints as the number works.
	/// </summary>
	public bool FileExists(object _fileNum){//no looping!
	
		
		bool bResult = true;
				
		string SAVE_PATH = _FileLocation + "/" + _FileName + _fileNum + _FileNameExt; 
		
		if (DebugMode.DEBUG) Debug.Log(SAVE_PATH);
		
		
		FileInfo t = new FileInfo(SAVE_PATH);
		
		if(!t.Exists)
		{
			bResult = false;
			if (DebugMode.DEBUG) Debug.Log("File doesnt exist!");

		}
		
		return bResult;
	}//FileExists
		
	/// <summary>
	/// Deletes any existing file before creating a new one, so the file holds only the current
	/// _data; call it after _data is set.
	/// </summary>
	public void CreateXML (int _levelNum){
		StreamWriter w = null;
	  	string p = _FileLocation + "/" + _FileName + _levelNum + _FileNameExt;
		if (DebugMode.DEBUG) Debug.Log(p);
		FileInfo t = new FileInfo(p);
		if(!t.Exists)
		{
		    w = t.CreateText();
		}
		else
		{
		    t.Delete();
		    w = t.CreateText();
		}
	  	w.Write(_data);
		w.Close();
		if (DebugMode.DEBUG) Debug.Log("File written.");
	}//CreateXML
	
		
	/// <summary>
	/// Uses the same path and replace step as CreateXML but writes the given string, leaving _data
	/// untouched.
	/// </summary>
	public void SaveString (string _string, int _filenum){
		StreamWriter w = null;
	  	string p = _FileLocation + "/" + _FileName + _filenum + _FileNameExt;
		if (DebugMode.DEBUG) Debug.Log("saving original data"+ p);
		FileInfo t = new FileInfo(p);
		if(!t.Exists)
		{
		    w = t.CreateText();
		}
		else
		{
		    t.Delete();
		    w = t.CreateText();
		}
	  	w.Write(_string);
		w.Close();
	}//SaveString
	
	/// <summary>
	/// On success, replaces _data with the whole file. If the file is missing, returns false and
	/// leaves _data as it was.
	/// </summary>
	public bool LoadXML(int _levelNum){

		bool bResult = true;
		
        	string p = _FileLocation + "/" + _FileName + _levelNum + _FileNameExt;
			FileInfo t = new FileInfo(p);
			if (t.Exists) 
			{
          
				StreamReader r = File.OpenText(p);
				string _info = r.ReadToEnd();
				r.Close();	

			
				_data = _info;				
			
				if(DebugMode.DEBUG) Debug.Log("File Read");
			}
			else
			{
				if(DebugMode.DEBUG) Debug.Log("No File to read");
				bResult = false;
			}
		
		
		return bResult;
	}//LoadXML
	
	/// <summary>
	/// Reads the fixed objectives file into _objXMLDataString. If the file is absent, returns false
	/// and keeps the old text.
	/// </summary>
	public bool LoadObjectivesXML(){

		bool bResult = true;
		
        	string p = _FileLocation + "/" + objectivesFileName;
			FileInfo t = new FileInfo(p);
			if (t.Exists) 
			{
          
				StreamReader r = File.OpenText(p);
				string _info = r.ReadToEnd();
				r.Close();		
						
				_objXMLDataString = _info;				
		
			}
			else
			{
				if(DebugMode.DEBUG) Debug.Log("No File to read");
				bResult = false;
			}
		
		
		return bResult;
	}//LoadObjectivesXML
	
	/// <summary>
	/// Overwrites the objectives file with _objXMLDataString, deleting any previous file first.
	/// </summary>
	public void CreateObjectivesXML (){
		StreamWriter w = null;
	  	string p = _FileLocation + "/" + objectivesFileName;
		FileInfo t = new FileInfo(p);
		if(!t.Exists)
		{
		    w = t.CreateText();
		}
		else
		{
		    t.Delete();
		    w = t.CreateText();
		}
	  	w.Write(_objXMLDataString);
		w.Close();
	}//CreateObjectivesXML
	
	
	public void Main(){
	
	}//Main	
}
