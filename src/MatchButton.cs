/*
 * Shows a connecting panel under the object named Canvas, then joins the match whose id is this
 * object's name parsed as an integer.
 */
using UnityEngine;

public class MatchButton : MonoBehaviour {
  [SerializeField]
  private GameObject connectingPanel;
  
  public void joinGame(){
    GameObject connecting = Instantiate(connectingPanel);
    connecting.transform.SetParent(GameObject.Find("Canvas").transform, false);
    int matchId = int.Parse(gameObject.name);
    FindObjectOfType<CustomNetworkManager>().joinGame(matchId);
  }
  

}
