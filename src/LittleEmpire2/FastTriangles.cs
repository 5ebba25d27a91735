/*
 * Keeps reusable arrays in power-of-two size buckets, so a list or array slice of varying length
 * can be handed out as an array without a new allocation on each call. With maxRects 1024, bucket
 * k holds room for 2^(k-1) rects, and bucket 0 is empty. A bucket's array is created on first use
 * and returned again on later calls, so callers must be done with it before the next ToArray.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LittleEmpire2;

namespace LittleEmpire2
{
    public class FastTriangles<T>
    {
        private int maxRects;
        private T[][] triangles;

        public FastTriangles(int maxRects)
        {
            Resize(maxRects);
        }

        /// <summary>
        /// Picks the smallest bucket whose rect count is at least listRect, copies listRect*6
        /// entries and pads the rest with the last copied value, which in an index list gives
        /// zero-area triangles. Example: with maxRects 1024 and listRect 3, the walk stops at the
        /// 4-rect bucket, which has 24 slots: 18 are copied and 6 padded. listRect defaults to
        /// list.Count / 6, which drops a partial rect.
        /// </summary>
        public T[] ToArray(List<T> list, int listRect = -1)
        {
            if (listRect < 0)
                listRect = list.Count / 6;

            int arrayNo, arrayRect;
            if (listRect == 0)
            {
                arrayNo = 0;
                arrayRect = 0;
            }
            else
            {
                if (listRect > maxRects)
                {
                    int max = maxRects;
                    // Doubles until the request fits; Resize then replaces the bucket table,
                    // dropping every cached array.
                    for (; max < listRect; max <<= 1) ;
                    Resize(max);
                }

                arrayNo = triangles.Length - 1;
                arrayRect = maxRects;
                while (arrayNo > 0)
                {
                    int rect = arrayRect >> 1;
                    if (rect < listRect)
                        break;

                    --arrayNo;
                    arrayRect = rect;
                }
            }

            T[] array = triangles[arrayNo];
            if (array == null)
            {
                array = new T[arrayRect * 6];
                triangles[arrayNo] = array;
            }

            if (array.Length > 0)
            {
                int length = listRect * 6;
                list.CopyTo(0, array, 0, length);

                T t = list[length - 1];

                for (int i = length; i < array.Length; i++)
                    array[i] = t;
            }

            return array;
        }

        private void Resize(int maxRects)
        {
            if (this.maxRects < maxRects)
            {
                int identicals = 1;
                // Counts the halvings of maxRects down to 1, plus one for the empty bucket: 1024
                // gives 12 buckets.
                for (int i = maxRects; i >= 1; i >>= 1)
                    ++identicals;

                triangles = new T[identicals][];

                this.maxRects = maxRects;
            }
        }
    }

    /// <summary>
    /// Uses the same bucket scheme over a slice of a source array, but without padding or growth.
    /// </summary>
    class FastArray<T>
    {
        private int maxRects;
        private T[][] triangles;

        public FastArray(int maxRects)
        {
            this.maxRects = maxRects;
            int identicals = 1;
            for (int i = maxRects; i >= 1; i >>= 1)
                ++identicals;

            triangles = new T[identicals][];
        }

        public T[] ToArray(T[] sourceArray, int start, int count)
        {
            int arrayNo, arrayRect;
            if (count == 0)
            {
                arrayNo = 0;
                arrayRect = 0;
            }
            else
            {
                arrayNo = triangles.Length - 1;
                arrayRect = maxRects;
                while (arrayNo > 0)
                {
                    int rect = arrayRect >> 1;
                    if (rect < count)
                        break;

                    --arrayNo;
                    arrayRect = rect;
                }
            }

            // maxRects is fixed at construction, and a larger count is only reported. Slots past
            // count keep whatever earlier calls left there.
            if (count > maxRects)
            {
                Logger.LogError("Exceeded the max:" + count);
            }
            T[] array = triangles[arrayNo];
            if (array == null)
            {
                array = new T[arrayRect];
                triangles[arrayNo] = array;
            }

            if (array.Length > 0)
                Array.Copy(sourceArray, start, array, 0, count);

            return array;
        }
    }
}
