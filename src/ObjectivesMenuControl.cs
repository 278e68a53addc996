// The objectives board ("_Objectives_Container"): a flower on each earned slot, its award at game over, and the Next button.
// Also put on each "_ObjectiveBackground_N" panel, where it slides the panel off screen before its objective is swapped.
using UnityEngine;

public class ObjectivesMenuControl : MonoBehaviour {
	public UIButton nextButton;
	public GameObject flowerPrefab;
	public Vector3 flowerOffset = new Vector3(1.5f, 0f, -0.1f);
	public float offScreenX = 20f;

	GameObject Panel(int _slot) {
		return GameObject.Find("_ObjectiveBackground_" + (_slot + 1));
	}

	public void EnableNextButton() {
		nextButton.controlIsEnabled = true;
		nextButton.renderer.enabled = true;
	}

	public void DisableNextButton() {
		nextButton.controlIsEnabled = false;
		nextButton.renderer.enabled = false;
	}

	// An earned slot gets one flower; it glows until the star is awarded.
	public void ShowFlower(int _slot) {
		GameObject panel = Panel(_slot);
		if (panel.GetComponentInChildren(typeof(Flower)) != null)
			return;
		GameObject flower = (GameObject)Instantiate(flowerPrefab, panel.transform.position + flowerOffset, Quaternion.identity);
		flower.tag = "Flower";
		flower.transform.parent = panel.transform;
		Flower f = (Flower)flower.GetComponent(typeof(Flower));
		StartCoroutine(f.Emit());
	}

	public void ObjectiveCompleted(int _slot) {
		Flower flower = (Flower)Panel(_slot).GetComponentInChildren(typeof(Flower));
		if (flower != null)
			flower.ShowParticleEffect();
	}

	public void Reset() {
		for (int i = 0; i < 3; ++i)
			foreach (Component flower in Panel(i).GetComponentsInChildren(typeof(Flower)))
				Destroy(flower.gameObject);
		DisableNextButton();
	}

	public void MoveOffScreen() {
		iTween.MoveTo(gameObject, iTween.Hash("x", offScreenX, "islocal", true, "time", 0.5f));
	}
}
