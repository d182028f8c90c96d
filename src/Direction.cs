namespace ChickenRoad.Const
{
    /// <summary>
    /// Way along a leg; ChickenMover moves by its int value.
    /// </summary>
    public enum Direction
    {
        Negative = -1,
        Zero = 0,
        Positive = 1
    }
}
