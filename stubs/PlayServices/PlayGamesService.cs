// Stand-in for the Play-games sign-in service: answers ConnectToPlaySertivce with PlayerConnectd.
using UnityEngine;

public class PlayGamesService : MonoBehaviour {
	public virtual void ConnectToPlaySertivce() {
		gameObject.SendMessage("PlayerConnectd");
	}
}
