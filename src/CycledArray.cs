namespace ChickenRoad.Utils
{
    /// <summary>
    /// Items walked in a ring: next() steps on and wraps from the last to the first.
    /// </summary>
    public class CycledArray<T>
    {
        private readonly T[] _items;
        private int _index;

        public CycledArray(params T[] items)
        {
            _items = items;
        }

        public T current { get { return _items[_index]; } }

        public T next()
        {
            _index = (_index + 1) % _items.Length;
            return current;
        }

        public void Reset()
        {
            _index = 0;
        }
    }
}
