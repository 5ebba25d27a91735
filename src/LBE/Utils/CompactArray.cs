namespace LBE.Utils
{
    /// <summary>
    /// A growable array that can be walked by index while items are dropped: SetNull empties a
    /// slot and Compact later closes the gaps, keeping the order. Items is the backing array; only
    /// its first Count entries are in use.
    /// </summary>
    public class CompactArray<T> where T : class
    {
        private T[] items = new T[8];
        private int count;

        public int Count
        {
            get { return count; }
        }

        public bool IsEmpty
        {
            get { return count == 0; }
        }

        public T[] Items
        {
            get { return items; }
        }

        /// <summary>
        /// The last item, or null when empty.
        /// </summary>
        public T Last
        {
            get { return count > 0 ? items[count - 1] : null; }
        }

        public void Add(T item)
        {
            if (count == items.Length)
            {
                System.Array.Resize(ref items, items.Length * 2);
            }
            items[count++] = item;
        }

        public T Get(int index)
        {
            return items[index];
        }

        public void SetNull(int index)
        {
            items[index] = null;
        }

        public void Compact()
        {
            int kept = 0;
            for (int i = 0; i < count; i++)
            {
                if (items[i] != null)
                {
                    items[kept++] = items[i];
                }
            }
            System.Array.Clear(items, kept, count - kept);
            count = kept;
        }

        public void Clear()
        {
            System.Array.Clear(items, 0, count);
            count = 0;
        }
    }
}
