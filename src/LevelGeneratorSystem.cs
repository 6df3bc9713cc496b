/*
 * Generates a grid maze in which each cell stores only its right and bottom openings. A seeded
 * recursive depth-first walk from (0,0) carves a spanning tree, then about 30% of the remaining
 * interior walls are opened at random to add loops. setOpen and getOpen translate Left and Up into
 * the neighbour's right or bottom flag, and draw prints an ASCII view to the console.
 */
using System;

public class LevelGeneratorSystem {
  private UnManagedArray2D<Cell> map;
  public int width => map.width;
  public int height => map.height;

  /// <summary>
  /// generate must run before width, height or getOpen are used, because map is unset until then.
  /// The fixed seed 12345 gives the same layout for the same size.
  /// </summary>
  public unsafe void generate(int width, int height) {
    // initialize the map
    map = new UnManagedArray2D<Cell>(width, height);
    map.zeroMemory();

    var random = new Random(12345);

    // The recursion goes one level deeper per newly visited cell, so its depth can reach
    // width*height on a long corridor.
    void run(int x, int y) {
      var directions = new[] { Direction.Up, Direction.Down, Direction.Left, Direction.Right };
      map.get(x, y)->visited = true;
      SUtil.shuffle(directions, random);

      foreach (var d in directions) {
        var nx = x;
        var ny = y;

        switch (d) {
          case Direction.Up:    ny -= 1; break;
          case Direction.Down:  ny += 1; break;
          case Direction.Right: nx += 1; break;
          case Direction.Left:  nx -= 1; break;
        }

        // Only in-bounds, unvisited neighbours get a passage, so each cell is entered once and the
        // carved passages form a tree without loops.
        if (map.isPointValid(nx, ny) && !map.get(nx, ny)->visited) {
          setOpen(x, y, d, true);
          run(nx, ny);
        }
      }
    }

    run(0, 0);
    // This prints the maze before the extra openings below, so the console shows only the pure
    // tree.
    draw();

    int totalWalls = 0;

    // The last row and last column are skipped. For a 10x10 map, closed bottom and right walls are
    // counted among the top-left 9x9 cells, the same range the random picks below use.
    for (int y = 0; y < map.height - 1; y++) {
      for (int x = 0; x < map.width - 1; x++) {
        var cell = map.get(x, y);

        if (!cell->openBottom) totalWalls += 1;
        if (!cell->openRight) totalWalls += 1;
      }
    }

    // Truncated toward zero: 97 closed walls give 29 to open.
    int targetOpenWalls = (int) (totalWalls * 0.3f);

    for (int i = 0; i < targetOpenWalls; i++) {
      var x = random.Next(map.width - 1);
      var y = random.Next(map.height - 1);
      var isRight = random.Next(2) == 0;
      var cell = map.get(x, y);

      if (isRight) {
        if (cell->openRight) {
          // Hitting a wall that is already open does not count: i is stepped back, so the loop
          // retries until targetOpenWalls new openings are made.
          i -= 1;
          continue;
        }

        cell->openRight = true;
      } else {
        if (cell->openBottom) {
          i -= 1;
          continue;
        }

        cell->openBottom = true;
      }
    }
  }

  /// <summary>
  /// Left and Up write the neighbour's flag and throw when that neighbour is outside the grid. Any
  /// other direction value is ignored.
  /// </summary>
  private unsafe void setOpen(int x, int y, Direction direction, bool value) {
    switch (direction) {
      default:
        return;
      case Direction.Right:
        map.get(x, y)->openRight = value;
        break;
      case Direction.Down:
        map.get(x, y)->openBottom = value;
        break;
      case Direction.Left:
        if (!map.isPointValid(x - 1, y)) throw new Exception();
        map.get(x - 1, y)->openRight = value;
        break;
      case Direction.Up:
        if (!map.isPointValid(x, y - 1)) throw new Exception();
        map.get(x, y - 1)->openBottom = value;
        break;
    }
  }

  /// <summary>
  /// Each cell draws two characters per row: a space, then '#' for a closed right wall. The second
  /// line draws the bottom wall, then a corner '#'.
  /// </summary>
  public unsafe void draw() {
    for (var y = 0; y < map.height; ++y) {
      for (var x = 0; x < map.width; ++x) {
        System.Console.Write(' ');
        System.Console.Write(map.get(x, y)->openRight ? ' ' : '#');
      }

      System.Console.WriteLine();
      for (var x = 0; x < map.width; ++x) {
        System.Console.Write(map.get(x, y)->openBottom ? ' ' : '#');
        System.Console.Write('#');
      }

      System.Console.WriteLine();
    }

    System.Console.WriteLine();
  }

  /// <summary>
  /// Left and Up at the grid edge return false instead of throwing. Right and Down on the last
  /// column or row also read false, because neither the walk nor the random phase ever opens those
  /// edge flags.
  /// </summary>
  public unsafe bool getOpen(int x, int y, Direction direction) {
    switch (direction) {
      case Direction.Right:
        return map.get(x, y)->openRight;
      case Direction.Down:
        return map.get(x, y)->openBottom;
      case Direction.Left:
        if (!map.isPointValid(x - 1, y)) return false;
        return map.get(x - 1, y)->openRight;
      case Direction.Up:
        if (!map.isPointValid(x, y - 1)) return false;
        return map.get(x, y - 1)->openBottom;
      default:
        throw new Exception();
    }
  }
}
