/*
 * Runs the immediate-mode main menu: single player, hosting under a typed name, finding matches
 * and joining one from a list. Update polls the network manager's NetworkThread for received
 * broadcasts while discovery is off. OnGUI draws the list starting at mid-screen, then draws the
 * second splitTexture result over the top half of the screen and black bars over the middle and
 * bottom strips, so rows scrolled upward are painted over. Each list entry is a '|'-separated
 * string: the first field labels its button, and the second and third give the address and port
 * used to start a client.
 */
using UnityEngine;

public class MainMenuUI : MonoBehaviour {

    [SerializeField]
    private CustomNetworkManager networkManager;

    [SerializeField]
    private GUISkin customSkin;
    
    [SerializeField]
    private Texture2D onlineServerImage;
    [SerializeField]
    private Texture2D backgroundImage;
    /// <summary>
    /// Filled in Start by splitTexture; element 0 is drawn over the lower screen half and element 1
    /// over the upper half.
    /// </summary>
    private Texture2D[] splitBackgroundImage = new Texture2D[2];


    /// <summary>
    /// Starts empty, so no server rows are drawn before the first poll returns data.
    /// </summary>
    string[] serverList = new string[0];
    float vScrollBar;

    private string hostName = "MyGame";
    private bool isConnecting;
    private string elipses = string.Empty;

    [SerializeField]
    private MyInterstitialAd ad;


    private UIHelper uiHelper;
    private Texture2D blackTexture;

    void Start(){
      uiHelper = new UIHelper(320,480);
      
      // One 2x2 black texture is reused as the backdrop for every button and bar. Its opacity is
      // set through guiModifyTransparency.
      blackTexture = uiHelper.textureCreateColouredTexture(2,2, Color.black);
      
      splitBackgroundImage = splitTexture(backgroundImage);
      
      Screen.orientation = ScreenOrientation.LandscapeLeft;
    }


    void Update(){
    
      addServerNames();
    }

    void OnGUI(){
      // uiHelper is only set in Start, and every draw below depends on it.
      if(uiHelper == null)
        return;
      GUI.skin = customSkin;
      
      
      if(Screen.orientation != ScreenOrientation.Portrait)
        Screen.orientation = ScreenOrientation.Portrait;
      
      //Back Ground Code
      GUI.DrawTexture(new Rect(0,Screen.height*0.5f, Screen.width, Screen.height*0.5f), splitBackgroundImage[0], ScaleMode.ScaleAndCrop);
      // Font sizes scale from the 320x480 reference size. On a 640x960 screen the scale is (2+2)/2
      // = 2, so 22 becomes 44.
      GUI.skin.button.fontSize = uiHelper.scaleFontSize(22);
      GUI.skin.button.fontStyle = FontStyle.Bold;
      
      // A button half the screen wide, starting at a quarter of the width, 10% of the screen tall.
      // Later rows reuse its size.
      Rect buttonRect = new Rect(Screen.width * 0.25f, Screen.height * 0.05f, Screen.width / 2, Screen.height * 0.1f);
      // The server rows are drawn before the upper background and the bars, so anything scrolled
      // above mid-screen is painted over by them.
      addServerButtons(buttonRect);
      
      
      
      GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height*0.5f), splitBackgroundImage[1], ScaleMode.ScaleAndCrop);
      
      GUI.DrawTexture(new Rect(0,Screen.height*0.45f,Screen.width,Screen.height*0.05f),blackTexture);
      GUI.DrawTexture(new Rect(0,Screen.height*0.9f,Screen.width,Screen.height*0.1f), blackTexture); 
      
      // Each button gets a half-opaque black backdrop. Opacity goes back to full before the button
      // itself so its text stays solid.
      uiHelper.guiModifyTransparency(0.5f);
      GUI.DrawTexture(buttonRect, blackTexture);
      uiHelper.guiModifyTransparency(1f);
      if(uiHelper.button(buttonRect,"Single Player")){
        networkManager.hostSinglePlayerGame();
      }

      Rect hostField = new Rect(Screen.width * 0.05f, Screen.height * 0.2f, Screen.width / 3, Screen.height * 0.1f);
      GUI.skin.textField.fontSize = uiHelper.scaleFontSize(23);
      GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
      
      uiHelper.guiModifyTransparency(0.5f);
      GUI.DrawTexture(hostField, blackTexture);
      uiHelper.guiModifyTransparency(1f);
      // The TextField length limit of 6 caps the host name at six characters.
      hostName = GUI.TextField(hostField, hostName, 6);

      hostField.x = Screen.width * 0.61f;
      uiHelper.guiModifyTransparency(0.5f);
      GUI.DrawTexture(hostField, blackTexture);
      uiHelper.guiModifyTransparency(1f);
      // Starts broadcasting with the typed name.
      if(uiHelper.button(hostField,"Host")){
        networkManager.setDiscoveryStatus(CustomNetworkManager.ThreadStatus.Broadcast, hostName);
      }

      buttonRect.y = Screen.height * 0.35f;
      uiHelper.guiModifyTransparency(0.5f);
      GUI.DrawTexture(buttonRect, blackTexture);
      uiHelper.guiModifyTransparency(1f);
      if(uiHelper.button(buttonRect,"Find Match")){
        // While discovery is Off, this asks the thread object to refresh; in any other status it
        // switches discovery to Listen.
        if(networkManager.CurrentStatus == CustomNetworkManager.ThreadStatus.Off){
          networkManager.NetworkThread.Call("refresh");
        }
        else{
          networkManager.setDiscoveryStatus(CustomNetworkManager.ThreadStatus.Listen,string.Empty);
        }
      }
      
      Rect contactMe = new Rect(Screen.width * 0.05f, Screen.height * 0.925f, Screen.width * 0.9f, Screen.height * 0.075f);
      uiHelper.label(contactMe, "www.contact.example", 18);
    }
    
    public void addServerNames(){
      // The list is replaced only while the thread exists and discovery is Off. Otherwise the
      // previous list stays on screen.
      if(networkManager.NetworkThread != null && networkManager.CurrentStatus == CustomNetworkManager.ThreadStatus.Off){
        serverList = networkManager.NetworkThread.Call<string[]>("getReceivedBroadcasts");
      }
    }
    
    private void addServerButtons(Rect buttonRect){
      float startHeight = Screen.height * 0.5f;
        
      // A scrollbar appears only with three or more entries, and its visible size is three button
      // heights. On an 800-pixel screen with 4 entries, the content range is 0.15 × 800 × 5 = 600
      // and the visible size is 3 × 80 = 240. With fewer entries the offset resets to 0.
      if(serverList.Length >= 3){
        vScrollBar = GUI.VerticalScrollbar(new Rect(Screen.width * 0.925f, Screen.height * 0.5f, Screen.width * 0.075f, Screen.height * 0.35f), vScrollBar, buttonRect.height * 3f, 0f, Screen.height * 0.15f * (serverList.Length + 1));
      }
      else{
        vScrollBar = 0;
      }
      
      
      // The list starts at mid-screen and moves up by the scroll offset.
      buttonRect.y = startHeight - vScrollBar;
      
      for(int x = 0; x < serverList.Length; x++){
        // serverValues[0] is the button label; connectToMatch splits the same string again for the
        // address and port.
        string[] serverValues = serverList[x].Split('|');
        uiHelper.guiModifyTransparency(0.5f);
        GUI.DrawTexture(buttonRect, blackTexture);
        uiHelper.guiModifyTransparency(1f);
        if(uiHelper.button(buttonRect, serverValues[0])){
          connectToMatch(serverList[x]);
          isConnecting = true;
        }
        // The online icon sits to the right of each button, 5% of the screen width away.
        GUI.Label(new Rect(buttonRect.x + buttonRect.width + Screen.width * 0.05f, buttonRect.y + buttonRect.height * 0.25f, Screen.width* 0.1f, Screen.height*0.1f), onlineServerImage);
        // Rows are 15% of the screen apart, leaving a 5% gap below each 10%-tall button.
        buttonRect.y += Screen.height*0.15f;
      }
    }
    
    private void connectToMatch(string server){
    
      // An entry "A|B|7777" connects to address B on port 7777. An entry with fewer than three
      // fields, or a non-numeric port, throws here before StartClient runs.
      string[] ipAndPort = server.Split('|');
      networkManager.networkAddress =  ipAndPort[1];
      networkManager.networkPort = int.Parse(ipAndPort[2]);
      networkManager.StartClient();
    }
    
    private Texture2D[] splitTexture(Texture2D texture){
      // Both halves use integer-divided height, so a 1025-pixel-tall image gives 512-row halves
      // and drops one row.
      Texture2D lowerHalf = new Texture2D(texture.width, texture.height / 2);
      Texture2D upperHalf = new Texture2D(texture.width, texture.height / 2);

      for(int y = 0; y < lowerHalf.height; y++){
        for(int x = 0; x < lowerHalf.width; x++){
          // Unity pixel coordinates start at the bottom-left, so this copies the bottom rows of
          // the source into lowerHalf.
          lowerHalf.SetPixel(x,y, texture.GetPixel(x,y));
          upperHalf.SetPixel(x,y + lowerHalf.height, texture.GetPixel(x,y + lowerHalf.height));
        }
      }
      
      // Apply uploads the SetPixel changes; without it the textures would draw their previous
      // contents.
      lowerHalf.Apply();
      upperHalf.Apply();
      Texture2D[] textures = new Texture2D[2];
      textures[0] = lowerHalf;
      textures[1] = upperHalf;
      
      return textures;
    }

}
