using System.Linq;
using Enums;
using UnityEngine;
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
    Engine.Reset();
    Scenes.Register();
    SceneManager.LoadScene(0);
    foreach (string command in new[] { "wait 1" }.Concat(commands)) {
      Program.Run(command);
    }
  }

  private static string[] Shown(string kind) {
    return Engine.Drawn.Where(c => c.kind == kind).Select(c => c.text).ToArray();
  }

  [Fact]
  public void SinglePlayerFromTheMenuSetsTheBoard() {
    Play();
    Assert.Equal(new[] { "Single Player", "Host", "Find Match" }, Shown("Button"));
    Program.Run("click 160 48");
    Assert.Contains("X", Shown("Button"));
    CheckerPiece[] pieces = Object.FindObjectsOfType<CheckerPiece>();
    Assert.Equal(12, pieces.Count(p => p.TeamColour == Colour.Black && p.transform.position.y <= 2));
    Assert.Equal(12, pieces.Count(p => p.TeamColour == Colour.White && p.transform.position.y >= 5));
    Assert.Equal(24, pieces.Length);
    GridGenerator grid = Object.FindObjectOfType<GridGenerator>();
    foreach (CheckerPiece piece in pieces) {
      Cell cell = grid.CellPositions[(int)piece.transform.position.x, (int)piece.transform.position.y];
      Assert.Equal(Colour.Nothing, cell.CurrentColour);
      Assert.Equal(piece.TeamColour, cell.OccupiedStatus);
    }
  }

  [Fact]
  public void DisableObjectTimerHidesItsObjectThenRemovesItself() {
    Engine.Reset();
    GameObject panel = new GameObject("Panel", typeof(DisableObjectTimer));
    Scenes.Set(panel.GetComponent<DisableObjectTimer>(), "timer", 0.05f);
    Engine.Frame();
    Engine.Frame();
    Assert.True(panel.activeSelf);
    Engine.Frame();
    Assert.False(panel.activeSelf);
    Assert.Null(panel.GetComponent<DisableObjectTimer>());
  }
}
