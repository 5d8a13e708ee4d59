/*
 * Keeps each team's capture count, raised by CheckerPiece when one of its moving pieces hits an
 * opposing piece. After every increment both totals are pushed to every InGameUI in the scene.
 * When a count reaches twelve, every FinishGameUI is told the winner. endGame shuts the session
 * down: it disconnects clients, stops discovery broadcasting if it is running, and stops the host.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Enums;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// Manages the score in the network game.
/// </summary>
public class ScoreManager : NetworkBehaviour
{
    #region Nested Structs.

    /// <summary>
    /// Holds both counts and the text objects that Start finds by name, which Rpc_setScore later
    /// matches against.
    /// </summary>
    private struct ScoreBoard
    {
        public int blackScore;
        public GameObject blackScoreBoard;

        public int whiteScore;
        public GameObject whiteScoreBoard;
    }

    #endregion

    #region Fields
    private ScoreBoard scoreBoard;
    #endregion

    #region Methods

    private void Start()
    {
        // Set references.
        scoreBoard.blackScoreBoard = GameObject.Find("Black Score Text");
        scoreBoard.whiteScoreBoard = GameObject.Find("White Score Text");
    }

    /// <summary>
    /// Set score for a given team.
    /// </summary>
    /// <param name="team">The team to +1.</param>
    public void setScore(Colour team)
    {
        // Any other value, such as Colour.Nothing, changes neither score, but the win check below
        // still runs.
        switch (team)
        {
            case Colour.White:
                scoreBoard.whiteScore++;

                var whiteResult = FindObjectsOfType<InGameUI>();
                foreach (var inGameUI in whiteResult)
                {
                    // Every in-game screen gets both totals, not just the team that scored.
                    inGameUI.setScore(scoreBoard.whiteScore, scoreBoard.blackScore);
                }
               
                break;

            case Colour.Black:
                scoreBoard.blackScore++;

                var blackResult = FindObjectsOfType<InGameUI>();
                foreach (var inGameUI in blackResult)
                {
                    inGameUI.setScore(scoreBoard.whiteScore, scoreBoard.blackScore);
                }
                break;
        }

        Colour winner = Colour.Nothing;

        // The checks use exact equality, so the prompt fires only on the capture that takes a
        // count from 11 to 12. For example, whiteScore goes 11 to 12, winner becomes White, and
        // enableWinPrompt(White) reaches every FinishGameUI.
        if (scoreBoard.whiteScore == 12)
        {
            winner = Colour.White;
        }

        if (scoreBoard.blackScore == 12)
        {
            winner = Colour.Black;
        }

        if (winner != Colour.Nothing)
        {
            FinishGameUI[] gameEndCanvases = FindObjectsOfType<FinishGameUI>();
            foreach (FinishGameUI endGame in gameEndCanvases)
            {
                endGame.enableWinPrompt(winner);
            }
        }
    }

    public void endGame()
    {
        // Clients are dropped first, then the broadcast stops, then the host stops.
        NetworkServer.DisconnectAll();
        CustomNetworkDiscovery networkDiscovery = FindObjectOfType<CustomNetworkDiscovery>();

        if (networkDiscovery.running)
        {
            networkDiscovery.StopBroadcast();
        }

        FindObjectOfType<CustomNetworkManager>().StopHost();
    }
    #endregion

    #region RPC Functions

    [ClientRpc]
    private void Rpc_setScore(string scoreBoardName, int score)
    {
        // The match is by object name; a name that matches neither board leaves both texts
        // unchanged.
        if (scoreBoardName.Equals(scoreBoard.blackScoreBoard.name))
        {
            scoreBoard.blackScoreBoard.GetComponent<Text>().text = score.ToString();
        }
        else if (scoreBoardName.Equals(scoreBoard.whiteScoreBoard.name))
        {
            scoreBoard.whiteScoreBoard.GetComponent<Text>().text = score.ToString();
        }
    }

    #endregion
}
