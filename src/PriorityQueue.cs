/* 接口 IComparable 在 .Net Framework 中
 * 声明为泛型版: IComparable<in T>
 * 泛型版的方法签名如下:
 * public interface IComparable<in T>
 * {
 *     int CompareTo(T other);
 * }
 *
 * 也可以声明为非泛型版
 * public interface IComparable
 * {
 *     int CompareTo(object other);
 * }
 *
 * 为了兼容各类环境，请务必使用非泛型版的 IComparable 来约束你的可比较类型。
*/

public partial class PriorityQueue<T> where T : System.IComparable
{
    /// <summary>
    /// Max-heap: SiftUp lifts an element while it compares greater than its parent, so Top and Pop
    /// return the largest value.
    /// </summary>
    private T[] heap; // 使用数组来存储有序二叉树"堆"

    public PriorityQueue() : this(16) { }

    public PriorityQueue(int capacity)
    {
        heap = new T[capacity];
    }

    // 堆中元素的总数(等于 Root 节点的权值)
    public int Count { get; private set; }

    // 将指定的值 v 放入"优先队列"
    public void Push(T v)
    {
        if (Count >= heap.Length)
        {
            // 重新分配二叉树节点存储数组
            System.Array.Resize(ref heap, System.Math.Max(1, Count * 2));
        }

        heap[Count] = v;
        SiftUp(Count++);
    }


    // 弹出优先级队列中的具有最高优先级的元素
    public T Pop()
    {
        // Top throws on an empty queue before Count changes.
        T v = Top();
        heap[0] = heap[--Count];

        if (Count > 0) SiftDown(0);

        return v;
    }

    // 返回优先级队列中的具有最高优先级的元素
    public T Top()
    {
        if (Count > 0) return heap[0];
        throw new System.InvalidOperationException("优先队列为空");
    }

    // 上移节点
    private void SiftUp(int n)
    {
        var v = heap[n];

        // Parents shift down into the hole, and v is written only once.
        for (var n2 = n / 2; n > 0 && v.CompareTo(heap[n2]) > 0; n = n2, n2 /= 2)
            heap[n] = heap[n2];

        heap[n] = v;
    }
}
