/*
 * Runs the uGUI end-of-game flow over the network. A client's surrender request goes to the
 * server. The server loops over every FinishGameCanvas in the scene and sends each one a
 * ClientRpc, which shows the surrender prompt, shows the winner window or restores normal play.
 * The surrendering colour is stored only on the server-side copies, so accepting or rejecting a
 * surrender has to arrive as a command.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class FinishGameCanvas : NetworkBehaviour {

    [SerializeField]
    private GameObject exitButton;
    [SerializeField]
    private GameObject surrenderPrompt;
    [SerializeField]
    private GameObject winnerWindow;
    [SerializeField]
    private GameObject inputDisabler;
    /// <summary>
    /// Stays Nothing until setClientColour is called, and beginSurrender sends whatever value it
    /// holds.
    /// </summary>
    private Enums.Colour clientColour = Enums.Colour.Nothing;
    /// <summary>
    /// Plain field, not synchronized. Only the server writes it, in Cmd_beginSurrender and
    /// Cmd_rejectSurrender, and Cmd_acceptSurrender reads it on the server.
    /// </summary>
    private Enums.Colour surrendererColour = Enums.Colour.Nothing;

    public void setClientColour(Enums.Colour colour) {
        this.clientColour = colour;
    }

    public void beginSurrender() {
        Cmd_beginSurrender(clientColour);        
    }


    [Command]
    private void Cmd_beginSurrender(Enums.Colour colour) { 
        FinishGameCanvas[] players = getPlayers();
        for (int i = 0; i < players.Length; i++)
        {
            players[i].surrendererColour = colour;
            players[i].Rpc_showSurrenderPrompt("Player " + players[i].surrendererColour + " is surrendering!");
        }   
    }

    [ClientRpc]
    private void Rpc_showSurrenderPrompt(string surrenderText) { 
        this.surrenderPrompt.SetActive(true);
        this.inputDisabler.SetActive(true);
        this.exitButton.SetActive(false);
        // The prompt's label must be its first child, and the text names the surrendering colour.
        surrenderPrompt.transform.GetChild(0).GetComponent<Text>().text = surrenderText;
    }

    [Command]
    public void Cmd_acceptSurrender() {
        FinishGameCanvas[] players = getPlayers();

        // Opposite of the surrenderer: Black gives White and White gives Black. Any other value,
        // such as Nothing when no surrender is pending, leaves Nothing in the text.
        Enums.Colour winner = Enums.Colour.Nothing;
        if (surrendererColour == Enums.Colour.Black)
            winner = Enums.Colour.White;
        else if (surrendererColour == Enums.Colour.White)
            winner = Enums.Colour.Black;

        for (int i = 0; i < players.Length; i++)
        {
            players[i].Rpc_showWinner("Player "+winner+" wins!");
        }
    }


    [ClientRpc]
    private void Rpc_showWinner(string winnerText) {
        // The input disabler turned on with the prompt stays on, so input remains blocked once a
        // winner is shown.
        this.surrenderPrompt.SetActive(false);
        this.winnerWindow.SetActive(true);
        winnerWindow.transform.GetChild(0).GetComponent<Text>().text = winnerText;
    }

    [Command]
    public void Cmd_endGame() {
        ScoreManager scoreManager = FindObjectOfType<ScoreManager>();
        scoreManager.endGame();
    }

    [Command]
    public void Cmd_rejectSurrender() {
        FinishGameCanvas[] players = getPlayers();
        for (int i = 0; i < players.Length; i++)
        {
            players[i].surrendererColour = Enums.Colour.Nothing;
            players[i].Rpc_rejectSurrender();
        }
    }

    [ClientRpc]
    private void Rpc_rejectSurrender() {
        this.surrenderPrompt.SetActive(false);
        this.inputDisabler.SetActive(false);
        this.exitButton.SetActive(true);
    }

    [ClientRpc]
    public void Rpc_forceWin(Enums.Colour winner) {
        this.inputDisabler.SetActive(true);
        this.winnerWindow.SetActive(true);
        this.exitButton.SetActive(false);
        this.winnerWindow.transform.GetChild(0).GetComponent<Text>().text = "Player " + winner + " wins!";
    }

    /// <summary>
    /// All active instances in the scene, so the loops above reach every client's copy.
    /// </summary>
    private FinishGameCanvas[] getPlayers() {
        return FindObjectsOfType<FinishGameCanvas>();
    }
}
