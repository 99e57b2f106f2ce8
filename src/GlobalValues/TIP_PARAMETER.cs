/*
 * Static tip defaults: opening rich-text color tags for title and content, plus a zero position.
 */
using UnityEngine;

namespace GlobalValues {
    public class TIP_PARAMETER {
        public static string DEFAULT_TITLE_COLOR = "<color=#c770ff>";
        public static string DEFAULT_CONTENT_COLOR = "<color=#ffffff>";
        public static Vector2 TIP_O_POSITION = new Vector2(0, 0);
    }
}
