namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
  /// <summary>
  /// Структура двумерного индекса для поиска в массиве.
  /// </summary>
  internal struct TwoDimensionIndex {
    public int X;
    public int Y;
    public TwoDimensionIndex(int x, int y) {
      X = x;
      Y = y;
    }

    /// <summary>
    /// XOR makes (x,y) and (y,x) hash the same. For example, (1,2) and (2,1) both give 3.
    /// </summary>
    public override int GetHashCode() {
      return X ^ Y;
    }
  }
}
