namespace LBE.Data
{
    /// <summary>
    /// Packs nested int arrays into one flat array and back, the form in which armies, playbacks
    /// and manipulations travel: each row is written as its length followed by its values, so
    /// [[1,2],[],[3]] becomes [2,1,2,0,1,3].
    /// </summary>
    public static class PlaybackElem
    {
        public static int[] ToInts(int[][] data)
        {
            if (data == null)
            {
                return new int[0];
            }
            int size = 0;
            foreach (int[] row in data)
            {
                size += 1 + (row == null ? 0 : row.Length);
            }
            int[] ints = new int[size];
            int index = 0;
            foreach (int[] row in data)
            {
                int length = row == null ? 0 : row.Length;
                ints[index++] = length;
                for (int i = 0; i < length; i++)
                {
                    ints[index++] = row[i];
                }
            }
            return ints;
        }

        /// <summary>
        /// Inverse of ToInts. A row whose length runs past the end of the data is cut short, so
        /// truncated data still yields the rows it holds.
        /// </summary>
        public static int[][] ToIntsInts(int[] ints)
        {
            System.Collections.Generic.List<int[]> rows = new System.Collections.Generic.List<int[]>();
            if (ints == null)
            {
                return rows.ToArray();
            }
            int index = 0;
            while (index < ints.Length)
            {
                int length = System.Math.Max(0, System.Math.Min(ints[index++], ints.Length - index));
                int[] row = new int[length];
                System.Array.Copy(ints, index, row, 0, length);
                index += length;
                rows.Add(row);
            }
            return rows.ToArray();
        }
    }
}
