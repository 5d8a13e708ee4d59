/*
 * Gives the local player an on-screen zoom control for the main orthographic camera. A square
 * image button in the top-left corner opens a prompt box with minus, plus and close buttons. Minus
 * adds one to the camera's orthographic size and plus subtracts one; zoomCamera refuses any step
 * that would leave the size below 1. zoomOffset tracks the net change applied, and the prompt
 * shows it negated as the zoom value.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ZoomUI : NetworkBehaviour {

  [SerializeField]
  private Texture2D buttonImage;
  
  
  private UIHelper uiHelper;
  private GUIStyle customButtonStyle;

  private bool isZooming;

  private int zoomOffset;

  private string zoomValueText = string.Empty;
  
  public override void OnStartLocalPlayer(){
    base.OnStartLocalPlayer();
    uiHelper = new UIHelper(320,480);

    // The style copies the skin's button style and uses the image for every state, so the button
    // looks the same when hovered, pressed or focused.
    customButtonStyle = new GUIStyle("button");
    customButtonStyle.normal.background = buttonImage;
    customButtonStyle.hover.background = buttonImage;
    customButtonStyle.active.background = buttonImage;
    customButtonStyle.focused.background = buttonImage;
    
    // zoomOffset is still 0 here, so the prompt first reads "Zoom Value: 0".
    zoomValueText = "Zoom Value: " + zoomOffset;
  }

  private void OnGUI(){
    if(!isLocalPlayer){
        return;
    }
    if(uiHelper == null){
      return;
    }
    
    // Both sides use the screen width, so the button stays square at 15% of the width.
    Rect buttonRect = new Rect(0,0, Screen.width * 0.15f, Screen.width * 0.15f);
    if(uiHelper.button(buttonRect, string.Empty, customButtonStyle)){
        isZooming = true;
    }
    
    if(isZooming){
      // The 0.95 opacity applies to the prompt box and everything in it until it is reset to full
      // below.
      uiHelper.guiModifyTransparency(0.95f);
      Rect prompt = uiHelper.emptyPromptBox();
      Rect zoomText = new Rect(prompt.x, prompt.y + prompt.height * 0.25f, prompt.width, prompt.height * 0.5f);
      uiHelper.label(zoomText, zoomValueText);
      
      Rect buttonZoom = new Rect(prompt.x + prompt.width * 0.12f, prompt.y + prompt.height * 0.65f, prompt.width * 0.35f, prompt.height * 0.25f);
      GUI.skin.button.fontSize = uiHelper.scaleFontSize(25);
      
      if(uiHelper.button(buttonZoom, "-")){
      //Zoom out (Toward 0 to ensure not going too far out)
      zoomCamera(1);
      }

      // Places the plus button on the right of the prompt. At 320x480 the prompt spans x 35 to
      // 285, so plus sits at 285 × 0.88 − 87.5 ≈ 163.3, while minus sits at 65.
      buttonZoom.x = (prompt.x + prompt.width) * 0.88f - buttonZoom.width;

      if(uiHelper.button(buttonZoom, "+")){
      //Zoom in (Away from 0 as it is a negative number)
        zoomCamera(-1);
      }
      
      
      
      Rect close = new Rect((prompt.x  + prompt.width) * 0.8f, prompt.y + prompt.height * 0.1f, prompt.width * 0.15f, prompt.height * 0.15f);
      // This changes the shared skin's button text colour, so it is set back to white after the
      // close button.
      GUI.skin.button.normal.textColor = Color.red;
      if(uiHelper.button(close, "X")){
        isZooming = false;
      }
      
      uiHelper.guiModifyTransparency(1f);
      GUI.skin.button.normal.textColor = Color.white;
      
      
    }


  }
  
  private void zoomCamera(int amount){
    // From size 1, a minus press (+1) gives 2. A plus press (−1) would give 0, so it is refused
    // and the size stays 1.
    if(Camera.main.orthographicSize + amount >= 1){
      zoomOffset += amount;
      // The display negates the offset, so after two plus presses zoomOffset is −2 and the label
      // reads "Zoom Value: 2".
      zoomValueText = "Zoom Value: " + -zoomOffset;
      Camera.main.orthographicSize += amount;
    }
  }
}
