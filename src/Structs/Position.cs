namespace Structs {
  
  /// <summary>
  /// A square of the grid: x is the column and y the row.
  /// </summary>
  public struct Position {
    public int x;
    public int y;
    
    public Position(int x, int y) {
      this.x = x;
      this.y = y;
    }
  }
}
