// Stand-in for NGUI's UILabel: the text that the scripts write.
public class UILabel : UnityEngine.MonoBehaviour {
	public string text;
}
