// Stand-in for UnityEngine.Debug: messages go to Engine.Logged; drawing is a no-op.
namespace UnityEngine;
public static class Debug
{
	private static string Text(object message) { return message == null ? "Null" : message.ToString(); }

	public static void Log(object message) { Engine.Logged.Add(Text(message)); }
	public static void LogError(object message) { Engine.Logged.Add(Text(message)); }

	public static void DrawLine(Vector3 start, Vector3 end) { }
	public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}
