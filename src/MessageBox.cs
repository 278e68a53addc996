/// <summary>
/// A dialog panel that slides between a hidden and a displayed position with iTween and shows a
/// message, optionally with Yes, No and Cancel buttons. Awake finds the UIManager and the child
/// sprite fonts by name, and ShowDialog relies on them. ShowDialog sets the text for the current
/// language, toggles the buttons and slides the panel in. While it is shown, Update keeps UI input
/// blocked and, when interactive, raycasts clicks. A hit on the box or on any button calls Hide,
/// which slides the panel out and releases the block.
/// </summary>
[System.Serializable]
public class MessageBox : UnityEngine.MonoBehaviour
{
	private bool isShowing;
	public UnityEngine.Vector3 displayPos;
	public UnityEngine.Vector3 hiddenPos;
	public float moveTime;
	private exSpriteFont message;
	public UnityEngine.TextMesh message_chinese;
	private exSpriteFont yes;
	private exSpriteFont no;
	private exSpriteFont cancel;
	private bool messageOnly;
	private bool interactive;
	private UIManager uiMan;
	
	public MessageBox()
	{
		// The hidden position is 150 units left of the displayed one along x, at the same depth of
		// z -9.
		displayPos = new UnityEngine.Vector3(0f, 0f, -9f);
		hiddenPos = new UnityEngine.Vector3(-150f, 0f, -9f);
		moveTime = 1f;
	}
	
	public void Awake()
	{
		if (DebugMode.DEBUG)
			UnityEngine.Debug.Log("MESSAGE BOX AWAKE");
		// Needs a scene object named UIManager, because a null result from Find makes this line
		// throw.
		uiMan = ((UIManager)(UnityEngine.GameObject.Find("UIManager").GetComponent(typeof(UIManager))));
		UnityEngine.Component[] subs = this.GetComponentsInChildren(typeof(exSpriteFont));
		if (DebugMode.DEBUG)
			UnityEngine.Debug.Log("MESSAGE BOX SUB COUNT " + subs.Length);
		for( int i = 0, count = subs.Length; i < count; i++)
		{
			exSpriteFont sub = (exSpriteFont)subs[ i ];
			if (DebugMode.DEBUG)
				UnityEngine.Debug.Log("MESSAGE BOX SUB NAME " + sub.name);
			// Children are matched by exact name, so a missing child leaves its field null and
			// ShowDialog would then fail on it.
			if (sub.name == "Yes")
				yes = sub;
			if (sub.name == "No")
				no = sub;
			if (sub.name == "Cancel")
				cancel = sub;
			if (sub.name == "Message")
				message = sub;
		}
	}
	
	public void Start()
	{
		// The panel starts off screen until ShowDialog slides it in.
		transform.position = hiddenPos;
	}
	
	public void Update()
	{
		if (isShowing)
		{
			// This is set again on every frame while showing, so input stays blocked until Hide
			// clears it.
			uiMan.blockInput = true;
			if (interactive && UnityEngine.Input.GetButtonDown("Fire1"))
			{
				if (DebugMode.DEBUG)
					UnityEngine.Debug.Log("FIRE PRESSED");
				UnityEngine.Vector3 pos = UnityEngine.Input.mousePosition;
				UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(pos);
				UnityEngine.Vector3 origin = ray.origin;
				// Moving the ray start to z -20 puts it in front of the box at z -9, and with a
				// range of 100 it reaches z 80.
				origin.z = -20f;
				ray.origin = origin;
				UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
				// 1024 is 1 << 10, so only colliders on layer 10 can be hit.
				int layerMask = 1024;
				if (UnityEngine.Physics.Raycast(ray, out hit, 100f, layerMask))
				{
					if (DebugMode.DEBUG)
						UnityEngine.Debug.Log("HIT: " + hit.collider.name);
					if (hit.collider.name == "MessageBox")
						Hide();
					if (hit.collider.name == "Cancel")
						Cancel();
					if (hit.collider.name == "Yes")
						Yes();
					if (hit.collider.name == "No")
						No();
				}
			}
		}
	}
	
	public void ShowDialog(string _message, bool _messageOnly, bool _interactive)
	{
		isShowing = true;
		if (Language.CurrentLanguage() == LanguageCode.CN)
		{
			message.GetComponent<UnityEngine.Renderer>().enabled = false;
			message_chinese.GetComponent<UnityEngine.Renderer>().enabled = true;
			message_chinese.text = _message;
		}
		else
		{
			message.GetComponent<UnityEngine.Renderer>().enabled = true;
			message_chinese.GetComponent<UnityEngine.Renderer>().enabled = false;
			message.text = _message;
		}
		messageOnly = _messageOnly;
		interactive = _interactive;
		// Message-only dialogs hide all three buttons, leaving a click on the box itself as the
		// way to close them.
		if (messageOnly)
		{
			yes.gameObject.active = false;
			no.gameObject.active = false;
			cancel.gameObject.active = false;
		}
		else
		{
			yes.gameObject.active = true;
			no.gameObject.active = true;
			cancel.gameObject.active = true;
		}
		// isShowing is already true at this point, so clicks are handled while the panel is still
		// sliding in.
		iTween.MoveTo(gameObject, iTween.Hash("position", displayPos, "time", moveTime));
	}
	
	public void Dismiss()
	{
		Hide();
	}
	
	private void Hide()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", hiddenPos, "time", moveTime));
		// The flag and the input block clear at once, while the slide out is still running.
		isShowing = false;
		uiMan.blockInput = false;
	}
	
	private void Cancel()
	{
		Hide();
	}
	
	private void Yes()
	{
		Hide();
	}
	
	private void No()
	{
		Hide();
	}
}
