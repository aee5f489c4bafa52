/*
 * Array wrapper whose indexer setter grows the backing array when it writes past size, while reads
 * past the end still throw. Conversions to and from T[] share the array, and null converts to an
 * empty instance.
 */
namespace Blit
{
    public class LazyArray<T>
    {
        public int size = 0;
        public T[] data = new T[0];

        public static implicit operator T[](LazyArray<T> o) { return o.data; }
        public static implicit operator LazyArray<T>(T[] o) { return o == null ? new LazyArray<T>() : new LazyArray<T> { data = o, size = o.Length }; }
        public T this[int index] {
            get { return data[index]; }
            set
            {
                if (index >= size)
                {
                    T[] temp = data;

                    int size2 = size;
                    // The new length is index + old size + 1: size 4 and index 6 grow to 11,
                    // keeping elements 0 to 3.
                    size = index + size + 1;
                    data = new T[size];

                    for (int i = 0; i < size2; i++) data[i] = temp[i]; 
                }

                data[index] = value;
            }
        }
    }
}
