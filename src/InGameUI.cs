/*
 * Draws each player's immediate-mode turn and score overlay from SyncVar state. Scores and turn
 * live in SyncVar fields, and setTurn changes the turn only when running on the server. OnGUI runs
 * for the local player only. It paints white's turn text and score in bands from the top, and
 * black's from the bottom. The side to move is green and the other side is red, and the scores are
 * magenta.
 */
using UnityEngine;
using UnityEngine.Networking;

public class InGameUI : NetworkBehaviour {
  [SyncVar]
  private int whiteScore;
  [SyncVar]
  private int blackScore;
  [SyncVar]
  private Enums.Colour turn;
  
  private UIHelper uiHelper;
  
  private string blackTurnText = string.Empty;
  private string whiteTurnText = string.Empty;
  
  public override void OnStartLocalPlayer(){
    base.OnStartLocalPlayer();
    // uiHelper exists only on the local player; OnGUI returns early for other players, so it never
    // reads a null helper.
    uiHelper = new UIHelper(320,480);
  }
  
  
  private void OnGUI(){
    if(!isLocalPlayer){
      return;
    }
    
    //Used to return to default colour after turn text colours change
    Color oldGUIColour = GUI.contentColor;
    
    
    // Index 0 is black's colour and index 1 is white's.
    Color[] turnColours = setTurnColours();
    
    
    
    GUI.contentColor = turnColours[1];
    // Each band is 8% of the screen height. On an 800-pixel-tall screen that is 64 pixels.
    Rect rect = new Rect(0f, 0f, Screen.width, Screen.height*0.08f);
    uiHelper.label(rect,whiteTurnText, 28, TextAnchor.UpperCenter);
    
    GUI.contentColor = Color.magenta;
    
    // Moves the score band to sit directly below the turn band. With 64-pixel bands, white's score
    // starts at y 64.
    rect.y = rect.height;
    uiHelper.label(rect, whiteScore.ToString(), 30, TextAnchor.MiddleCenter);
    
    GUI.contentColor = turnColours[0];
    // Black's rows stack upward from the bottom edge. On an 800-pixel screen the turn row is at
    // 736 and the score row at 672.
    rect.y = Screen.height - rect.height;
    uiHelper.label(rect, blackTurnText, 28, TextAnchor.LowerCenter);
    
    GUI.contentColor = Color.magenta;
    rect.y -= rect.height;
    uiHelper.label(rect, blackScore.ToString(), 30, TextAnchor.MiddleCenter);
    
    // Restoring the saved colour keeps later GUI drawing from inheriting the magenta.
    GUI.contentColor = oldGUIColour; 
  }
  
  public void setScore(int whiteScore, int blackScore){
  
    this.whiteScore = whiteScore;
    this.blackScore = blackScore;
  }
  
  //Use this to ensure server user the Black Player or White Player
  public void setTurn(Enums.Colour turn){
    //If not host ignore request
    if(!isServer){
      print("FUCK");
      return;
    } 
    
    this.turn = turn;
  }
  
  private Color[] setTurnColours(){
    Color[] turnColours = new Color[2];
    // Any turn other than Black, including Nothing, takes the else branch and colours white as the
    // side to move.
    if(this.turn == Enums.Colour.Black){
      turnColours[0] = Color.green;
      turnColours[1] = Color.red;
    }
    else{
      turnColours[0] = Color.red;
      turnColours[1] = Color.green;
    }
    
    return turnColours;
  }
  
  public void initialiseText(string blackTurnText, string whiteTurnText){
    this.blackTurnText = blackTurnText;
    this.whiteTurnText = whiteTurnText;
  }
}
