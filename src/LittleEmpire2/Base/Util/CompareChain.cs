/*
 * Orders items by a sequence of keys. Each Add appends a node holding one key selector, and
 * Compare walks the nodes in order, moving to the next node only on a tie. The head node made by
 * the constructor has no comparator and only starts the chain. Its reverseAll flag negates the
 * final result.
 */
using System;
using System.Collections.Generic;

namespace LittleEmpire2.Base.Util{
    public class CompareChain<T> : IComparer<T>
    {
        public delegate U FieldGetter<U>(T t) where U : IComparable;
        delegate int Comparator(T lhs, T rhs);
        CompareChain<T> next = null;
        Comparator comparator = null;
        bool reverseAll = false;

        public CompareChain(bool reverseAll = false)
        {
            this.reverseAll = reverseAll;
        }

        void SetComparator<U>(FieldGetter<U> field, bool reverse) where U : IComparable
        {
            if (!reverse)
            {
                comparator = (lhs, rhs) => field(lhs).CompareTo(field(rhs));
            }
            else
            {
                // Swapping the arguments, rather than negating, makes this one key sort
                // descending.
                comparator = (lhs, rhs) => field(rhs).CompareTo(field(lhs));
            }
        }

        public CompareChain<T> Add<U>(FieldGetter<U> field, bool reverse = false) where U : IComparable
        {
            // Walking to the tail keeps the keys in the order they were added, so each Add costs
            // time linear in the chain length.
            CompareChain<T> last = this;
            while (last.next != null) last = last.next;

            last.next = new CompareChain<T>();
            last.next.SetComparator(field, reverse);
            return this;
        }

        public int Compare(T lhs, T rhs)
        {
            int result;
            if (comparator == null)
            {
                // For example, with keys level then name, two items of equal level fall through to
                // name. A chain with no keys returns 0.
                result = (next == null) ? 0 : next.Compare(lhs, rhs);
            }
            else
            {
                result = comparator(lhs, rhs);
                if (result == 0 && next != null)
                {
                    result = next.Compare(lhs, rhs);
                }
            }
            return reverseAll ? -result : result;
        }
    }
}
