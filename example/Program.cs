// The start: it does Unity's part for the game's scripts. It registers the two scenes, whose
// builders make the objects and prefabs in code as the scene and prefab files would hold them
// (missing art is a blank texture), loads the menu, then reads typed commands, one a line, and
// prints the screen after each.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Enums;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHost;
using Object = UnityEngine.Object;

public static class Scenes {
  public static void Register() {
    Engine.AddScene("Menu", Menu);
    Engine.AddScene("Game", Game);
  }

  /// <summary>
  /// Sets a serialized field, as the editor does.
  /// </summary>
  public static void Set(object target, string field, object value) {
    target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
  }

  private static void Menu() {
    CustomNetworkManager manager = Object.FindObjectOfType<CustomNetworkManager>();
    if (manager == null) {
      manager = new GameObject("Network Manager", typeof(CustomNetworkDiscovery)).AddComponent<CustomNetworkManager>();
      manager.onlineScene = "Game";
      manager.offlineScene = "Menu";
      manager.playerPrefab = Engine.Prefab(new GameObject("Player", typeof(InGameUI), typeof(FinishGameUI), typeof(ZoomUI), typeof(Player)));
      Set(manager.playerPrefab.GetComponent<ZoomUI>(), "buttonImage", new Texture2D(2, 2));
    }
    MainMenuUI menu = new GameObject("Main Menu").AddComponent<MainMenuUI>();
    Set(menu, "networkManager", manager);
    Set(menu, "customSkin", new GUISkin());
    Set(menu, "onlineServerImage", new Texture2D(2, 2));
    Set(menu, "backgroundImage", new Texture2D(2, 2));
  }

  private static void Game() {
    GameObject cell = Engine.Prefab(new GameObject("Cell", typeof(Cell), typeof(BoxCollider)));
    cell.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.1f);
    Set(new GameObject("Grid Generator").AddComponent<GridGenerator>(), "cell", cell.GetComponent<Cell>());
    CheckerPieceSpawner spawner = new GameObject("Checker Piece Spawner").AddComponent<CheckerPieceSpawner>();
    Set(spawner, "whitePiece", Piece(Colour.White));
    Set(spawner, "blackPiece", Piece(Colour.Black));
    new GameObject("Score Manager", typeof(ScoreManager));
    new GameObject("Turn Manager", typeof(TurnManager));
    Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
    camera.orthographic = true;
    camera.orthographicSize = 6f;
    camera.transform.position = new Vector3(3.5f, 3.5f, -10f);
  }

  /// <summary>
  /// Child 0 is the base, child 1 the crown, hidden until the piece is crowned.
  /// </summary>
  private static CheckerPiece Piece(Colour colour) {
    GameObject piece = new GameObject(colour + " Piece", typeof(CheckerPiece), typeof(BoxCollider), typeof(MeshRenderer));
    Set(piece.GetComponent<CheckerPiece>(), "teamColour", colour);
    piece.GetComponent<Rigidbody>().isKinematic = true;
    piece.GetComponent<BoxCollider>().isTrigger = true;
    piece.GetComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1f);
    new GameObject("Base").transform.SetParent(piece.transform);
    GameObject crown = new GameObject("Crown");
    crown.transform.SetParent(piece.transform);
    crown.SetActive(false);
    return Engine.Prefab(piece).GetComponent<CheckerPiece>();
  }
}

public static class Program {
  public static void Main() {
    Scenes.Register();
    SceneManager.LoadScene(0);
    for (string line; (line = Console.ReadLine()) != null; ) {
      Run(line);
    }
  }

  /// <summary>
  /// click X Y, type X Y TEXT (GUI points from the top left), cell X Y (a board square) or wait N
  /// (frames, in real time); then prints the screen.
  /// </summary>
  public static void Run(string line) {
    string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length > 2 && words[0] != "wait") {
      Vector3 point = new Vector3(float.Parse(words[1]), Screen.height - float.Parse(words[2]));
      if (words[0] == "cell") {
        point = Camera.main.WorldToScreenPoint(Object.FindObjectOfType<GridGenerator>().CellPositions[int.Parse(words[1]), int.Parse(words[2])].transform.position);
      }
      if (words[0] == "type") {
        Engine.Type(point, words.Length > 3 ? words[3] : string.Empty);
        Engine.Frame();
      }
      else {
        // A tap, then frames until no piece moves.
        Engine.Tap(point);
        Engine.Frame();
        do {
          Engine.Frame();
        } while (Object.FindObjectsOfType<CheckerPiece>().Any(p => p.IsMoving));
      }
    }
    else if (words.Length == 2 && words[0] == "wait") {
      for (int frame = 0; frame < int.Parse(words[1]); frame++) {
        Engine.Frame();
        Thread.Sleep(20);
      }
    }
    else {
      Console.WriteLine("commands: click X Y, type X Y TEXT, cell X Y, wait N");
    }
    Print();
  }

  /// <summary>
  /// One line a control, then the board, top row first: . a free square, * a tinted one, b or w a
  /// man, B or W a king.
  /// </summary>
  private static void Print() {
    foreach ((string kind, Rect rect, string text, Color colour) in Engine.Drawn) {
      Console.WriteLine(FormattableString.Invariant($"{kind} ({rect.x:0.#}, {rect.y:0.#}, {rect.width:0.#}, {rect.height:0.#}) \"{text}\" {colour}"));
    }
    GridGenerator grid = Object.FindObjectOfType<GridGenerator>();
    CheckerPiece[] pieces = Object.FindObjectsOfType<CheckerPiece>();
    for (int y = 7; grid != null && y >= 0; y--) {
      char[] row = new char[8];
      for (int x = 0; x < 8; x++) {
        Cell cell = grid.CellPositions[x, y];
        CheckerPiece piece = pieces.FirstOrDefault(p => p.transform.position == cell.transform.position);
        row[x] = cell.GetComponent<SpriteRenderer>().color.Equals(Color.white) ? '.' : '*';
        if (piece != null) {
          row[x] = piece.TeamColour.ToString()[0];
          row[x] = piece.transform.GetChild(1).gameObject.activeSelf ? row[x] : char.ToLower(row[x]);
        }
      }
      Console.WriteLine(new string(row));
    }
  }
}
