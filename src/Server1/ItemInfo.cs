/*
 * I1 holds a five-element long array, and ItemInfoClass wraps one I1 instance.
 */
namespace Server1 {
    public class I1 {
        public long[] a = new long[5];
    }

    public class ItemInfoClass {
        public I1 i1 = new I1();
    }
}
