// One row of the objectives scroll list: its name, description, progress and points texts and a completed tick.
using UnityEngine;

public class UIAchieveDisplay : MonoBehaviour {
	public exSpriteFont nameText;
	public exSpriteFont descriptionText;
	public exSpriteFont progressText;
	public exSpriteFont pointsText;
	public Renderer completeTick;

	public void SetName(string _name) { nameText.text = _name; }
	public void SetDescription(string _description) { descriptionText.text = _description; }
	public void SetProgress(string _progress) { progressText.text = _progress; }
	public void SetPoints(string _points) { pointsText.text = _points; }
	public void SetComplete(bool _complete) { completeTick.enabled = _complete; }
}
