using UnityEngine;

/// <summary>
/// Immediate-mode GUI helpers that scale sizes from a reference resolution to the current screen.
/// </summary>
public class UIHelper{
  
  private GUIStyle promptStyle;

  private int referenceWidth;
  private int referenceHeight;

  public UIHelper(int referenceWidth, int referenceHeight){
    this.referenceWidth = referenceWidth;
    this.referenceHeight = referenceHeight;
    
    promptStyle = new GUIStyle();
    
    promptStyle.normal.background = textureCreateColouredTexture(16,16, Color.black, Color.cyan);
  }
  
  public float XPercentage{
    // Current over reference width; e.g. 640 against 320 gives 2.
    get{ return Screen.width / (float)referenceWidth;}
  }
  
  public float YPercentage{
    get{ return Screen.height / (float)referenceHeight;}
  }
  
  
  //0 is completely transparent and 1 is completely solid
  public void guiModifyTransparency(float alpha){
    // Only alpha changes and the RGB is kept; callers reset it to 1 after drawing.
    Color color = GUI.color;
    color.a = alpha;
    GUI.color = color;
  }
  
  /// <summary>
  /// Creates the coloured texture. Will use colour for block of completed colour
  /// </summary>
  /// <returns>The coloured texture.</returns>
  /// <param name="width">The width in pixels.</param>
  /// <param name="height">The height in pixels.</param>
  /// <param name="colour">Colour.</param>
  public  Texture2D textureCreateColouredTexture(int width, int height, Color colour){
      Texture2D texture = new Texture2D(width,height, TextureFormat.ARGB32, false);
      
      for(int y = 0; y < height; y++){
            for(int x = 0; x < width; x++){ 
                texture.SetPixel(x, y, colour);
            }
        }
        
      texture.Apply();
      
      return texture;
    
  }
  
  /// <summary>
  /// Creates the coloured texture.
  /// Inner colour is the block colour and the border colour is for the border
  /// </summary>
  /// <returns>The coloured texture.</returns>
  /// <param name="width">The width in pixels.</param>
  /// <param name="height">The height in pixels.</param>
  /// <param name="innerColour">Inner colour.</param>
  /// <param name="borderColour">Border colour.</param>
  public Texture2D textureCreateColouredTexture(int width, int height, Color innerColour, Color borderColour){
      Texture2D texture = new Texture2D(width,height, TextureFormat.ARGB32, false);
      // Clamp and point filtering keep the one-pixel border sharp when this small texture is
      // stretched as a box background.
      texture.wrapMode = TextureWrapMode.Clamp;
      texture.filterMode = FilterMode.Point;
      
      for(int y = 0; y < height; y++){
            for(int x = 0; x < width; x++){ 
                // The outermost row and column on each side take the border colour; at 2 pixels or
                // less on an axis every pixel is border.
                if(x == 0 || x == width-1 ||y == 0 || y == height-1){
                    texture.SetPixel(x, y, borderColour);
                }
                else{
                    texture.SetPixel(x, y, innerColour);
                }
            }
        }
        
      texture.Apply();
      
      return texture;
  }
  
  /// <summary>
  /// Creates an empty GUI Box to be used to display prompts
  /// returns rect area of prompt box
  /// </summary>
  public Rect emptyPromptBox(){
      // A 250x150 reference box centred on screen; e.g. at 640x960 it becomes 500x300 at (70,
      // 330).
      Rect prompt = new Rect(Screen.width / 2 - 125 * XPercentage,
                             Screen.height / 2 - 75 * YPercentage,
                             250 * XPercentage,
                             150 * YPercentage);
      
      GUI.Box(prompt, string.Empty, promptStyle);
      return prompt;
  }
  
 
  /// <summary>
  /// Creates a label with the anchor upper centered and 18 font size as default.
  /// If supplied with a fontSize and/or an anchor it will create a that way
  /// </summary>
  /// <param name="rect">Area of label</param>
  /// <param name="text">Text to display on label</param>
  /// <param name="fontSize">Font size of text.</param>
  /// <param name="anchor">Anchor of text.</param>
  public void label(Rect rect, string text, int fontSize = 18, TextAnchor anchor = TextAnchor.UpperCenter){
    // The shared skin's label style is overwritten, so later labels keep this alignment, size and
    // bold style.
    GUI.skin.label.alignment = anchor;
    GUI.skin.label.fontSize = scaleFontSize(fontSize);
    GUI.skin.label.fontStyle = FontStyle.Bold;
    GUI.Label(rect,text);
  }
  
  
  /// <summary>
  /// Creates a button with the default button style (can optionally supply a custom style)
  /// Returns true when Button is pressed.
  /// </summary>
  /// <returns><c>true</c>, if button was pressed, <c>false</c> otherwise.</returns>
  /// <param name="rect">Area of button.</param>
  /// <param name="text">Text to display on button.</param>
  /// <param name="optionalStyle">Optional style template for button.</param>
  public bool button(Rect rect, string text, GUIStyle optionalStyle = null){
    if(optionalStyle == null)
     return GUI.Button(rect, text);
    else
     return GUI.Button(rect,text, optionalStyle);
  }
  
  
  /// <summary>
  /// Scales the size of a font to the current screen size
  /// </summary>
  /// <returns>The font value.</returns>
  /// <param name="referenceSize">Reference size.</param>
  public int scaleFontSize(int referenceSize){
    // Both axis scales are averaged; e.g. 720x1280 gives (2.25 + 2.667) / 2 = 2.458, so 18 becomes
    // 44 after truncation.
    float scale = (XPercentage + YPercentage) / 2;
    float newFont = referenceSize * scale;
    
    return (int)newFont;
  }
}
