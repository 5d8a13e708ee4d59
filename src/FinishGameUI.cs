/*
 * Draws the end-of-game flow with immediate-mode OnGUI, driven by SyncVars rather than RPCs.
 * Buttons on the local player's object send commands. The server writes the surrender and
 * game-over SyncVars on every FinishGameUI in the scene, and networking copies them to clients. On
 * each client, the next OnGUI pass switches between the surrender button, the surrender prompt and
 * the game-over prompt. Once isGameOver is set, the surrender views are no longer drawn.
 */
using UnityEngine;
using UnityEngine.Networking;

public class FinishGameUI : NetworkBehaviour {
    private UIHelper uiHelper;
    private Texture2D blackBackground;
    private Enums.Colour clientColour = Enums.Colour.Nothing;

    [SyncVar]
    private Enums.Colour surrenderingColour = Enums.Colour.Nothing;

    [SyncVar]
    private bool isSurrendering = false;

    [SyncVar]
    private bool isGameOver = false;

    [SyncVar]
    private Enums.Colour winnerColour = Enums.Colour.Nothing;



    public override void OnStartLocalPlayer()
    {
        base.OnStartLocalPlayer();

        // Created only here, for the local player, so OnGUI must return early on other objects,
        // whose uiHelper stays null.
        uiHelper = new UIHelper(320, 480);
        blackBackground = uiHelper.textureCreateColouredTexture(2, 2, Color.black);
    }



    public void setClientColour(Enums.Colour clientColour) {
        this.clientColour = clientColour;
    }

    public void enableWinPrompt(Enums.Colour winner) {

        FinishGameUI[] fgui = FindObjectsOfType<FinishGameUI>();
        for (int i = 0; i < fgui.Length; i++)
        {
            // SyncVars propagate only when written on the server, which is why clients reach this
            // through Cmd_enableWinPrompt.
            fgui[i].isGameOver = true;
            fgui[i].winnerColour = winner;
        }
    }

    private void OnGUI()
    {
        if (!this.isLocalPlayer)
        {
            return;
        }

        // Each pass starts fully opaque, because the draw helpers below lower transparency and
        // then restore it.
        uiHelper.guiModifyTransparency(1.0f);

        if (!isGameOver)
        {
            if (!isSurrendering)
                surrenderButton();
            surrenderPrompt();
        }
        else
        {
            // The surrender button and prompt are not required anymore.
            // Disable the input from the zoom script
            
            this.GetComponent<ZoomUI>().enabled = false;
            gameOverPrompt();
        }


    }

    private void surrenderButton()
    {
        GUI.skin.button.normal.textColor = Color.red;
        GUI.skin.button.fontSize = uiHelper.scaleFontSize(30);
        // Top-right square: x = Screen.width - 60 scaled units with a width of 55 leaves a 5-unit
        // margin at the right edge, matching the 5-unit top offset.
        Rect buttonRect = new Rect(Screen.width - 60f * uiHelper.XPercentage, 5f * uiHelper.YPercentage, 55f * uiHelper.XPercentage, 55f * uiHelper.YPercentage);
        // Only the black backing is drawn at 0.75 opacity, and the button label goes back to
        // opaque.
        uiHelper.guiModifyTransparency(0.75f);
        GUI.DrawTexture(buttonRect, blackBackground);
        uiHelper.guiModifyTransparency(1.0f);
        if (uiHelper.button(buttonRect, "X"))
        {
            Cmd_toggleSurrenderPrompt(true, clientColour);
        }
        
        // GUI.skin is shared by all later GUI calls, so the red text colour is put back.
        GUI.skin.button.normal.textColor = Color.white;
    }

    private void surrenderPrompt()
    {
        if (isSurrendering)
        {
            uiHelper.guiModifyTransparency(0.95f);
            Rect prompt = uiHelper.emptyPromptBox();
            uiHelper.guiModifyTransparency(1.0f);

            Rect promptText = new Rect(prompt.x, (prompt.height * 0.1f) + prompt.y, prompt.width, prompt.height / 2);
            uiHelper.label(promptText, surrenderingColour +" surrenders!", 18, TextAnchor.UpperCenter);

            // OK starts at 15% of the prompt width and is 33% wide. Deny is later moved so its
            // right edge sits at 85%, giving x = 0.85w - 0.33w = 0.52w.
            Rect button = new Rect((prompt.width * 0.15f) + prompt.x, (prompt.height * 0.7f) + prompt.y, prompt.width * 0.33f, prompt.height * 0.2f);
            GUI.skin.button.normal.textColor = Color.white;
            GUI.skin.button.fontSize = uiHelper.scaleFontSize(18);
            if (uiHelper.button(button, "OK"))
            {
                Enums.Colour winner;
                // Any colour other than Black, including Nothing, makes Black the winner.
                if (surrenderingColour == Enums.Colour.Black)
                    winner = Enums.Colour.White;
                else
                    winner = Enums.Colour.Black;

                Cmd_enableWinPrompt(winner);
            }

            button.x = (prompt.width * 0.85f) + prompt.x - button.width;
            if (uiHelper.button(button, "Deny"))
            {
                // Clears the pending surrender on every instance, so the X button is drawn again.
                Cmd_toggleSurrenderPrompt(false, Enums.Colour.Nothing);
            }
        }
    }

    private void gameOverPrompt()
    {
        uiHelper.guiModifyTransparency(0.95f);
        Rect prompt = uiHelper.emptyPromptBox();
        uiHelper.guiModifyTransparency(1.0f);

        Rect promptText = new Rect(prompt.x, (prompt.height * 0.1f) + prompt.y, prompt.width, prompt.height / 2);
        uiHelper.label(promptText, winnerColour + " wins!", 18, TextAnchor.UpperCenter);

        // Centres the 33%-wide Exit button: its left edge is half the prompt width minus 0.165 of
        // that width.
        Rect button = new Rect((prompt.width / 2) + prompt.x - (prompt.width * 0.165f), (prompt.height * 0.7f) + prompt.y, prompt.width * 0.33f, prompt.height * 0.2f);
        GUI.skin.button.fontSize = uiHelper.scaleFontSize(18);
        if (uiHelper.button(button, "Exit"))
        {
            Cmd_terminateMatch();
        }
    }


    [Command]
    private void Cmd_toggleSurrenderPrompt(bool state, Enums.Colour clientColour) { 
        // Writes the SyncVars on every instance, so the prompt appears for both players whichever
        // object sent the command.
        FinishGameUI[] fgui = FindObjectsOfType<FinishGameUI>();
        for (int i = 0; i < fgui.Length; i++)
        {
            fgui[i].isSurrendering = state;
            fgui[i].surrenderingColour = clientColour;
        }

    }

    [Command]
    private void Cmd_enableWinPrompt(Enums.Colour winner) {
        enableWinPrompt(winner);
    }

    [Command]
    private void Cmd_terminateMatch() {
        // Ends the match through the scene's ScoreManager, on the server.
        ScoreManager scoreManager = FindObjectOfType<ScoreManager>();
        scoreManager.endGame();
    }

}
