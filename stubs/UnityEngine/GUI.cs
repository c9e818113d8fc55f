// Stand-in for Unity's IMGUI text fields: a tap inside a field's rect (GUI pixels, origin top left)
// focuses it, and typed text goes into the focused field.
namespace UnityEngine
{
	public enum TextClipping { Overflow, Clip }

	public class GUIStyle
	{
		public int fontSize;
		public TextClipping clipping;
	}


	public static class GUI
	{
		internal static bool pressClaimed;

		public static string TextField(Rect position, string text, GUIStyle style) { return Field(position, text, -1); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Field(position, text, maxLength); }
		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) { return Field(position, password, -1); }

		static string Field(Rect position, string text, int maxLength)
		{
			int id = Engine.guiFieldCounter++;
			text = text ?? "";
			if (Engine.mouseDown) {
				Vector3 m = Engine.mousePosition;
				if (position.Contains(new Vector2(m.x, Screen.height - m.y))) {
					Engine.focusedGuiField = id;
					pressClaimed = true;
				}
			}
			if (Engine.focusedGuiField == id) {
				if (Engine.pendingTyped != null) {
					text += Engine.pendingTyped;
					Engine.pendingTyped = null;
				}
				if (maxLength >= 0 && text.Length > maxLength) {
					text = text.Substring(0, maxLength);
				}
				Engine.focusedGuiText = text;
			}
			return text;
		}
	}
}
