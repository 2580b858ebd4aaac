// Stand-in for the F# 1.9 runtime's Microsoft.FSharp.Collections: only the members that SdlSimple
// calls, written from its callers, doing the work through .NET.
namespace Microsoft.FSharp.Collections {
  // An immutable cons list: uniq_Empty, or a _Cons of a head and a tail.
  [System.Serializable]
  public class List<T> : System.Collections.Generic.IEnumerable<T> {
    public static readonly List<T> uniq_Empty = new List<T>();

    protected List() {
    }

    [System.Serializable]
    public sealed class _Cons : List<T> {
      public readonly T head;
      public readonly List<T> tail;
      public _Cons(T head, List<T> tail) {
        this.head = head;
        this.tail = tail;
      }
    }

    // The items in order, followed by tail.
    internal static List<T> Build(System.Collections.Generic.IEnumerable<T> items, List<T> tail) {
      T[] array = System.Linq.Enumerable.ToArray(items);
      List<T> result = tail;
      for (int i = array.Length - 1; i >= 0; i--) {
        result = new _Cons(array[i], result);
      }
      return result;
    }

    public System.Collections.Generic.IEnumerator<T> GetEnumerator() {
      List<T> rest = this;
      while (rest is _Cons) {
        _Cons cell = (_Cons)rest;
        yield return cell.head;
        rest = cell.tail;
      }
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return this.GetEnumerator();
    }
  }

  public static class ListModule {
    public static void iter<T>(Microsoft.FSharp.Core.FastFunc<T, Microsoft.FSharp.Core.Unit> action, List<T> list) {
      foreach (T item in list) {
        action.Invoke(item);
      }
    }

    // The first item that matches; throws when none does.
    public static T find<T>(Microsoft.FSharp.Core.FastFunc<T, bool> predicate, List<T> list) {
      foreach (T item in list) {
        if (predicate.Invoke(item)) {
          return item;
        }
      }
      throw new System.Collections.Generic.KeyNotFoundException("no item of the list matches.");
    }

    public static List<T> filter<T>(Microsoft.FSharp.Core.FastFunc<T, bool> predicate, List<T> list) {
      return List<T>.Build(System.Linq.Enumerable.Where(list, predicate.Invoke), List<T>.uniq_Empty);
    }
  }

  public static class ArrayModule {
    public static T[] init<T>(int count, Microsoft.FSharp.Core.FastFunc<int, T> initializer) {
      T[] array = new T[count];
      for (int i = 0; i < count; i++) {
        array[i] = initializer.Invoke(i);
      }
      return array;
    }

    public static T[] create<T>(int count, T value) {
      T[] array = new T[count];
      System.Array.Fill(array, value);
      return array;
    }
  }

  public static class Seq {
    public static List<T> to_list<T>(System.Collections.Generic.IEnumerable<T> items) {
      return List<T>.Build(items, List<T>.uniq_Empty);
    }
  }
}
