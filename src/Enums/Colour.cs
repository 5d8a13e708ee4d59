/*
 * Three colour values for a turn: black, white or neither.
 */
namespace Enums {
  
  public enum Colour {
    Black = 0,
    White = 1,
    Nothing = 2
  }
}
