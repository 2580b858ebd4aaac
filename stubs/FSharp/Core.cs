// Stand-in for the F# 1.9 runtime's Microsoft.FSharp.Core (and Microsoft.FSharp.Text.Format):
// only the members that SdlSimple calls, written from its callers, doing the work through .NET.
namespace Microsoft.FSharp.Core {
  // F#'s unit type: null is its value.
  [System.Serializable]
  public sealed class Unit {
    private Unit() {
    }
  }

  [System.Serializable]
  public abstract class FastFunc<T, U> {
    public abstract U Invoke(T arg);
  }

  [System.Serializable]
  public class Tuple<T1, T2> {
    public Tuple(T1 item1, T2 item2) {
      this.Item1 = item1;
      this.Item2 = item2;
    }
    public T1 Item1 { get; }
    public T2 Item2 { get; }
  }

  // A mutable cell, as made by ref.
  [System.Serializable]
  public class Ref<T> {
    public T _contents;
  }

  public interface IStructuralHash {
    int GetStructuralHashCode(ref int nodesRemaining);
  }

  public enum SourceConstructFlags {
    SumType,
    ObjectType,
    Field,
    Module,
    UnionCase,
    Value
  }

  // Marks what an F# construct compiled to; nothing reads it here.
  [System.AttributeUsage(System.AttributeTargets.All)]
  public sealed class CompilationMappingAttribute : System.Attribute {
    public CompilationMappingAttribute(SourceConstructFlags sourceConstruct) {
    }
    public CompilationMappingAttribute(SourceConstructFlags sourceConstruct, int variantNumber) {
    }
    public CompilationMappingAttribute(SourceConstructFlags sourceConstruct, int variantNumber, int sequenceNumber) {
    }
  }

  public static class Operators {
    public static Microsoft.FSharp.Collections.List<T> op_Append<T>(Microsoft.FSharp.Collections.List<T> first, Microsoft.FSharp.Collections.List<T> second) {
      return Microsoft.FSharp.Collections.List<T>.Build(first, second);
    }

    public static T failwith<T>(string message) {
      throw new System.Exception(message);
    }

    public static void ignore<T>(T value) {
    }

    public static Ref<T> @ref<T>(T value) {
      Ref<T> cell = new Ref<T>();
      cell._contents = value;
      return cell;
    }

    public static T op_Dereference<T>(Ref<T> cell) {
      return cell._contents;
    }

    public static void op_ColonEquals<T>(Ref<T> cell, T value) {
      cell._contents = value;
    }

    public static class OptimizedRanges {
      // start, start + step, ... up to stop: empty when stop is below start.
      public static System.Collections.Generic.IEnumerable<int> RangeInt32(int start, int step, int stop) {
        for (int i = start; i <= stop; i += step) {
          yield return i;
        }
      }
    }
  }

  public static class Pervasives {
    public static readonly Microsoft.FSharp.Control.AsyncBuilder @async = new Microsoft.FSharp.Control.AsyncBuilder();

    public static void print_any<T>(T value) {
      System.Console.Write(value);
    }

    // Only formats without placeholders are called: the text is written as it is.
    public static T printf<T>(Microsoft.FSharp.Text.Format<T, System.IO.TextWriter, Unit, Unit, Unit> format) {
      System.Console.Write(format.Value);
      return default(T);
    }
  }

  public static class LanguagePrimitives {
    public static class HashCompare {
      public static int GenericHashParamIntrinsic<T>(T value, ref int nodesRemaining) {
        IStructuralHash structural = value as IStructuralHash;
        if (structural != null) {
          return structural.GetStructuralHashCode(ref nodesRemaining);
        }
        return (value == null) ? 0 : value.GetHashCode();
      }

      // Fails, as F# does, when neither value is comparable (functions, say).
      public static int GenericComparisonIntrinsicBiModal<T>(T left, T right) {
        return System.Collections.Comparer.Default.Compare(left, right);
      }

      public static bool GenericEqualityIntrinsic<T>(T left, T right) {
        return object.Equals(left, right);
      }
    }
  }
}

namespace Microsoft.FSharp.Text {
  public class Format<TPrinter, TState, TResidue, TResult, TTuple> {
    public Format(string value) {
      this.Value = value;
    }
    public string Value { get; }
  }
}
