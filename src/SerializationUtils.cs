/// <summary>
/// Joins strings with '|' and splits them back. Null or empty input yields an empty array, so an
/// array holding one empty string does not round-trip.
/// </summary>
public class SerializationUtils {
    private const char SIMPLE_SERIALIZATION_DIVIDER = '|';

    public static string SerializeSimple(string[] arr) {
        return string.Join(SIMPLE_SERIALIZATION_DIVIDER.ToString(), arr);
    }

    public static string[] DeserializeSimpleStringArray(string obj) {
        return (!string.IsNullOrEmpty(obj) ? obj.Split(new [] {SIMPLE_SERIALIZATION_DIVIDER}) : new string[0]);
    }
}
