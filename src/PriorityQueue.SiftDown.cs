public partial class PriorityQueue<T> where T : System.IComparable
{
    // 下移节点
    private void SiftDown(int n)
    {
        var v = heap[n];

        // Children of n are 2n and 2n+1 (the root 0 has the one child 1), the inverse of SiftUp's
        // parent n/2.
        for (var n2 = n == 0 ? 1 : n * 2; n2 < Count; n = n2, n2 *= 2)
        {
            if (n > 0 && n2 + 1 < Count && heap[n2 + 1].CompareTo(heap[n2]) > 0) n2++;
            if (v.CompareTo(heap[n2]) >= 0) break;
            heap[n] = heap[n2];
        }

        heap[n] = v;
    }
}
