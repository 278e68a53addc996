// One inventory entry of a Player: which item, its category, how many and whether it is worn.
[System.Serializable]
public class PlayerItem {
	public EItem type;
	public EItemCategory category;
	public int amount;
	public int equipped;
}
