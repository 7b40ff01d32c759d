/*
 * Context conditions and delegates that export an object to a JsonWriter.
 */
namespace LitJson {
	enum Condition {
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
	delegate void ExporterFunc (object obj, JsonWriter writer);
	public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
