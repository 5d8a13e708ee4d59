/*
 * Plays the checkers game end to end through the host. Each test resets the engine, loads scene 0
 * and feeds text commands ("click x y", "cell x y", "type x y text", "wait n") to Program.Run,
 * then checks pieces, grid cells and the controls recorded in Engine.Drawn. Helpers filter the
 * drawn controls by kind and scan the 8 x 8 cell grid, reading a green sprite tint as a marked
 * move. Test parallelization is off because every test resets and uses the same static Engine
 * state. Network tests add a second player through reflection, or extra discovery hosts on this
 * machine.
 */
using System.Linq;
using System.Reflection;
using System.Threading;
using Enums;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityHost;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
  /// <summary>
  /// The example's start: its scenes, the menu, then the typed commands.
  /// </summary>
  private static void Play(params string[] commands) {
    // Reset comes before Register and LoadScene, so objects left by an earlier test are gone
    // before the new scene is built.
    Engine.Reset();
    Scenes.Register();
    SceneManager.LoadScene(0);
    // The leading "wait 1" lets the freshly loaded menu run a frame, so its buttons are drawn
    // before the first click.
    foreach (string command in new[] { "wait 1" }.Concat(commands)) {
      Program.Run(command);
    }
  }

  /// <summary>
  /// Single Player, then taps on the squares "x y,x y,...".
  /// </summary>
  private static void PlaySinglePlayer(string squares = "") {
    // The y = 48 point hits the Single Player button. Each "x y" pair becomes a "cell x y" tap, so
    // "2 2,3 3" selects the man on 2,2 and moves it to 3,3. An empty string adds no taps.
    Play(new[] { "click 160 48" }.Concat(squares.Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(s => "cell " + s)).ToArray());
  }

  private static string[] Shown(string kind) {
    return Engine.Drawn.Where(c => c.kind == kind).Select(c => c.text).ToArray();
  }

  private static Cell CellAt(int x, int y) {
    return Object.FindObjectOfType<GridGenerator>().CellPositions[x, y];
  }

  /// <summary>
  /// The squares shown as moves (tinted in Valid's colour, green), as "x,y" joined by spaces.
  /// </summary>
  private static string Marked() {
    // Uses Equals, an exact match, so only an untinted-to-green cell counts. Order is x first,
    // then y, so marks read "1,3 3,3" and not "3,3 1,3".
    return string.Join(" ", from x in Enumerable.Range(0, 8) from y in Enumerable.Range(0, 8) where CellAt(x, y).GetComponent<SpriteRenderer>().color.Equals(Color.green) select x + "," + y);
  }

  [Fact]
  public void SinglePlayerFromTheMenuSetsTheBoard() {
    Play();
    Assert.Equal(new[] { "Single Player", "Host", "Find Match" }, Shown("Button"));
    Program.Run("click 160 48");
    Assert.Contains("X", Shown("Button"));
    CheckerPiece[] pieces = Object.FindObjectsOfType<CheckerPiece>();
    // Black fills rows 0 to 2 and White rows 5 to 7, twelve each, with no other pieces.
    Assert.Equal(12, pieces.Count(p => p.TeamColour == Colour.Black && p.transform.position.y <= 2));
    Assert.Equal(12, pieces.Count(p => p.TeamColour == Colour.White && p.transform.position.y >= 5));
    Assert.Equal(24, pieces.Length);
    foreach (CheckerPiece piece in pieces) {
      Cell cell = CellAt((int)piece.transform.position.x, (int)piece.transform.position.y);
      Assert.Equal(Colour.Nothing, cell.CurrentColour);
      Assert.Equal(piece.TeamColour, cell.OccupiedStatus);
    }
  }

  [Fact]
  public void DisableObjectTimerHidesItsObjectThenRemovesItself() {
    Engine.Reset();
    GameObject panel = new GameObject("Panel", typeof(DisableObjectTimer));
    // The frame time is a fixed 0.02. Two frames add up to 0.04 and leave the panel on. The third
    // reaches 0.06, which passes 0.05.
    Scenes.Set(panel.GetComponent<DisableObjectTimer>(), "timer", 0.05f);
    Engine.Frame();
    Engine.Frame();
    Assert.True(panel.activeSelf);
    Engine.Frame();
    Assert.False(panel.activeSelf);
    Assert.Null(panel.GetComponent<DisableObjectTimer>());
  }

  [Fact]
  public void SelectMarksTheMovesOfAManOfTheSideToMoveOnly() {
    // Black moves first. The tap on White's man at 1,5 marks nothing, and the tap on the empty 4,4
    // then has nothing to move.
    PlaySinglePlayer("1 5,4 4");
    Assert.Equal("", Marked());
    Program.Run("cell 2 2");
    Assert.Equal("1,3 3,3", Marked());
    Assert.Equal(Cell.MovementType.Valid, CellAt(3, 3).CurrentMovementType);
  }

  [Fact]
  public void MoveTravelsFollowedByOccupancyAndPassesTheTurn() {
    PlaySinglePlayer("2 2,3 3");
    Assert.Single(Object.FindObjectsOfType<CheckerPiece>(), p => p.transform.position == new Vector3(3, 3));
    Assert.Equal("", Marked());
    Assert.Equal(Colour.Nothing, CellAt(2, 2).OccupiedStatus);
    Assert.Equal(Colour.Black, CellAt(3, 3).OccupiedStatus);
    // After Black's move the turn labels swap: White's label turns green and Black's turns red.
    Assert.Contains(Engine.Drawn, c => c.text == "White's turn" && c.colour.Equals(Color.green));
    Assert.Contains(Engine.Drawn, c => c.text == "Black's turn" && c.colour.Equals(Color.red));
  }

  [Fact]
  public void CaptureDestroysTheJumpedManAndScores() {
    // Black goes 2,2 to 3,3, White goes 5,5 to 4,4, then Black's 3,3 jumps 4,4 and lands on 5,5.
    PlaySinglePlayer("2 2,3 3,5 5,4 4,3 3,5 5");
    Assert.Equal(23, Object.FindObjectsOfType<CheckerPiece>().Length);
    Assert.Equal(Colour.Nothing, CellAt(4, 4).OccupiedStatus);
    Assert.Equal(Colour.Black, CellAt(5, 5).OccupiedStatus);
    // The labels come in the order White's turn, White's score, Black's turn, Black's score.
    // Black's capture gives 1.
    Assert.Equal(new[] { "White's turn", "0", "Black's turn", "1" }, Shown("Label"));
  }

  [Fact]
  public void CrownedManIsAKingThatMovesBothWays() {
    // Black jumps 3,5 to 5,7 and is crowned on White's back row. After White's reply, the last tap
    // selects the new king.
    PlaySinglePlayer("6 2,5 3,3 5,4 4,5 3,3 5,5 5,6 4,4 2,5 3,6 6,5 5,2 2,1 3,5 7,6 6,3 5,5 7,1 5,0 4,5 7");
    CheckerPiece king = Object.FindObjectsOfType<CheckerPiece>().Single(p => p.transform.position == new Vector3(5, 7));
    Assert.True(king.IsKing);
    Assert.True(king.transform.GetChild(1).gameObject.activeSelf);
    // 6,6 is taken, so the only mark, 4,6, is a step back toward Black's side, which a man could
    // not make.
    Assert.Equal("4,6", Marked());
  }

  [Fact]
  public void JumpIsMarkedOnlyOverAnOpponentOntoAFreeSquareInsideTheBoard() {
    // Each PlaySinglePlayer call starts a new game, so the four cases do not share a board. The
    // man on 1,1 has no free square ahead.
    PlaySinglePlayer("1 1");
    Assert.Equal("", Marked());
    Program.Run("cell 2 2");
    Assert.Equal("1,3 3,3", Marked());
    PlaySinglePlayer("2 2,3 3,5 5,4 4,0 2,1 3,6 6,5 5,3 3");
    // The jump from 3,3 over 4,4 would land on 5,5, where White's man stands, so only the plain
    // step to 2,4 is marked.
    Assert.Equal("2,4", Marked());
    PlaySinglePlayer("2 2,3 3,7 5,6 4,0 2,1 3,6 4,7 3,6 2");
    // Selecting Black's man on 6,2 marks only 5,3. The jump over White's man on 7,3 would land on
    // 8,4, off the board.
    Assert.Equal("5,3", Marked());
    PlaySinglePlayer("2 2,3 3,1 5,2 4,3 3");
    // White has left 1,5 for 2,4, so the jump from 3,3 to 1,5 is marked.
    Assert.Equal("1,5", Marked());
  }

  [Fact]
  public void NothingMovesOutOfTurnWithTwoPlayers() {
    PlaySinglePlayer();
    GameObject joined = Object.Instantiate(Object.FindObjectOfType<CustomNetworkManager>().playerPrefab);
    // The second connection's player acts as White: its taps on Black's pieces mark nothing, while
    // its tap on White's man at 5,5 does.
    NetworkServer.AddPlayerForConnection(new NetworkConnection { connectionId = 1 }, joined, 0);
    // Cmd_tap is not public, so the test calls it by reflection, as the joined client's tap would
    // arrive.
    MethodInfo tap = typeof(Player).GetMethod("Cmd_tap", BindingFlags.Instance | BindingFlags.NonPublic);
    tap.Invoke(joined.GetComponent<Player>(), new object[] { CellAt(2, 2).gameObject });
    tap.Invoke(joined.GetComponent<Player>(), new object[] { Object.FindObjectsOfType<CheckerPiece>().First(p => p.TeamColour == Colour.Black).gameObject });
    Program.Run("cell 5 5");
    Assert.Equal("", Marked());
    Program.Run("cell 2 2");
    // Black's move 2,2 to 3,3 passes the turn. The local player's later taps on 3,3 and 5,5 then
    // mark nothing, because it is White's turn.
    Program.Run("cell 3 3");
    Program.Run("cell 3 3");
    Program.Run("cell 5 5");
    Assert.Equal("", Marked());
    tap.Invoke(joined.GetComponent<Player>(), new object[] { Object.FindObjectsOfType<CheckerPiece>().Single(p => p.transform.position == new Vector3(5, 5)).gameObject });
    Assert.Equal("4,4 6,4", Marked());
  }

  [Fact]
  public void TwelveCapturesWinAndExitGoesBackToTheMenu() {
    PlaySinglePlayer();
    ScoreManager scoreManager = Object.FindObjectOfType<ScoreManager>();
    // Eleven points do not win. The twelfth, added after the wait, brings up "Black wins!".
    for (int capture = 0; capture < 11; capture++) {
      scoreManager.setScore(Colour.Black);
    }
    Program.Run("wait 1");
    Assert.DoesNotContain(Engine.Drawn, c => c.text.EndsWith("wins!"));
    scoreManager.setScore(Colour.Black);
    Program.Run("wait 1");
    Assert.Contains("Black wins!", Shown("Label"));
    // This point hits the Exit button of the win screen. It stops the server and brings back the
    // menu.
    Program.Run("click 160 285");
    Assert.False(NetworkServer.active);
    Assert.Equal(new[] { "Single Player", "Host", "Find Match" }, Shown("Button"));
  }

  [Fact]
  public void SurrenderIsDeniedOrAccepted() {
    PlaySinglePlayer();
    // The X button at the top right opens the surrender prompt with OK and Deny. Deny closes it
    // and X comes back. OK gives White the win.
    Program.Run("click 290 30");
    Assert.Equal(new[] { "OK", "Deny", "" }, Shown("Button"));
    Assert.Contains("Black surrenders!", Shown("Label"));
    Program.Run("click 200 280");
    Assert.Equal(new[] { "X", "" }, Shown("Button"));
    Program.Run("click 290 30");
    Program.Run("click 100 280");
    Assert.Contains("White wins!", Shown("Label"));
  }

  [Fact]
  public void ZoomChangesTheCameraSizeNeverBelowOne() {
    PlaySinglePlayer();
    Program.Run("click 20 20");
    Program.Run("click 100 280");
    // The size goes from 5 to 7.
    Assert.Equal(7f, Camera.main.orthographicSize);
    for (int press = 0; press < 7; press++) {
      Program.Run("click 200 280");
    }
    // Seven presses of the other button stop at 1 and go no lower.
    Assert.Equal(1f, Camera.main.orthographicSize);
    Program.Run("click 240 190");
    Assert.Equal(new[] { "X", "" }, Shown("Button"));
  }

  [Fact]
  public void HostBroadcastsItsNamedMatchUntilExit() {
    // Host, then type "Alpha" into the name field, then press the button beside it to start
    // broadcasting.
    Play("click 160 192", "type 50 120 Alpha", "click 250 120");
    CustomNetworkManager manager = Object.FindObjectOfType<CustomNetworkManager>();
    Assert.Contains("X", Shown("Button"));
    Assert.Equal(CustomNetworkManager.ThreadStatus.Broadcast, manager.CurrentStatus);
    // Discovery runs on another thread, so the test polls for up to 5000 ms until the listener has
    // received "name|address|port" for this host.
    Assert.True(SpinWait.SpinUntil(() => manager.NetworkThread.Call<string[]>("getReceivedBroadcasts").Contains("Alpha|127.0.0.1|7777"), 5000));
    Program.Run("click 290 30");
    Program.Run("click 100 280");
    Program.Run("click 160 285");
    Assert.False(manager.GetComponent<CustomNetworkDiscovery>().running);
    Assert.False(NetworkServer.active);
    Program.Run("click 160 192");
    // A second press of Host only reopens the name entry, so nothing is broadcast.
    Assert.Equal(CustomNetworkManager.ThreadStatus.Off, manager.CurrentStatus);
  }

  [Fact]
  public void FoundMatchesAreListedScrolledAndJoined() {
    Play("click 160 192");
    CustomNetworkManager manager = Object.FindObjectOfType<CustomNetworkManager>();
    // Other copies' hosts.
    string[] names = { "Beta", "Gamma", "Delta" };
    CustomNetworkDiscovery[] hosts = names.Select((name, i) => new GameObject(name).AddComponent<CustomNetworkDiscovery>()).ToArray();
    for (int i = 0; i < hosts.Length; i++) {
      // Each extra host broadcasts "name|port" on its own port, 7781 to 7783, and is seen from the
      // Host menu as a found match.
      hosts[i].broadcastData = names[i] + "|" + (7781 + i);
      hosts[i].Initialize();
      hosts[i].StartAsServer();
    }
    // Up to 50 "wait 5" steps, stopping once all three names are shown as buttons.
    for (int wait = 0; wait < 50 && Shown("Button").Intersect(names).Count() < 3; wait++) {
      Program.Run("wait 5");
    }
    hosts.ToList().ForEach(h => h.StopBroadcast());
    Assert.Equal(names.OrderBy(n => n), Shown("Button").Intersect(names).OrderBy(n => n));
    string[] listed = manager.NetworkThread.Call<string[]>("getReceivedBroadcasts");
    Program.Run("click 308 400");
    // The click at 308 400 scrolls the list, after which the first received match's button stands
    // at y = 96.
    Assert.Equal(96f, Engine.Drawn.First(c => c.text == listed[0].Split('|')[0]).rect.y);
    System.IO.TextWriter error = System.Console.Error;
    System.IO.StringWriter log = new System.IO.StringWriter();
    // Debug.Log writes to standard error, so it is captured for a short time to read the join
    // message and then restored.
    System.Console.SetError(log);
    Program.Run("click 160 120");
    System.Console.SetError(error);
    Assert.Contains("StartClient: connecting to 127.0.0.1:" + listed[0].Split('|')[2], log.ToString());
    // Index 2 picks the third received entry, whose port becomes the manager's networkPort.
    manager.joinGame(2);
    Assert.Equal("127.0.0.1", manager.networkAddress);
    Assert.Equal(int.Parse(listed[2].Split('|')[2]), manager.networkPort);
  }
}
