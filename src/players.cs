/// <summary>
/// Serializable entry pairing a player prefab with its price and info text.
/// </summary>
[System.Serializable]
public class players
{
		public UnityEngine.GameObject playerObject;
		public int price;
		public string[] info;
}
