/*
 * Shows turn and score labels on a per-player canvas in a networked game. Only the local player's
 * canvas is activated and detached. The server drives the turn and score labels on clients through
 * client RPCs, and initialiseText sets each turn label's wording and colour.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class InGameCanvas : NetworkBehaviour {
  
  [SerializeField] private Transform myCanvas;
  
  [SerializeField] private Text blackTurnText;
  [SerializeField] private Text whiteTurnText;
  [SerializeField] private Text blackScoreText;
  [SerializeField] private Text whiteScoreText;
  

  public override void OnStartLocalPlayer(){
    myCanvas.gameObject.SetActive(true);
    // Clearing the parent moves the canvas to the scene root, so it stops following the player
    // object's transform.
    myCanvas.parent = null;
  
  }
  
  
  public void initialiseText(string blackTurnText, Color blackTurnColour, string whiteTurnText, Color whiteTurnColour){
      this.blackTurnText.text = blackTurnText;
      this.blackTurnText.color = blackTurnColour;
      this.whiteTurnText.text = whiteTurnText;
      this.whiteTurnText.color = whiteTurnColour;
  }
  
  
  [ClientRpc]
  public void Rpc_SetTurn(Enums.Colour turn){
    whiteTurnText.gameObject.SetActive(true);
    blackTurnText.gameObject.SetActive(true);
     
    // Both labels are shown first. Black hides white's label and White hides black's, so Nothing
    // leaves both visible.
    switch(turn){
       
      case Enums.Colour.Black: 
         
        whiteTurnText.gameObject.SetActive(false);
        break;
      case Enums.Colour.White:
          
        blackTurnText.gameObject.SetActive(false);
        break; 

    }
  
  }
  
  [ClientRpc]
  public void Rpc_SetScores(int whiteScore, int blackScore){
  
    whiteScoreText.text = whiteScore.ToString();
    blackScoreText.text = blackScore.ToString();
  
  }
     


}
