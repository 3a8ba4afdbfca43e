/*
 * Holds a fixed byte array, an integer order table and an integer key, and exposes one static
 * method that passes all three to a helper and returns the byte array it yields.
 */
namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        private static byte[] data = System.Convert.FromBase64String("iu0ENTNrMYmIq/16dp8CNpo8c9E2bc5vMsvIWKerd45OFevyy6r4JfzE8hTklbFA20SS8Of+AJvRwFg425h9lBxrseFwOWfyEf2UxQoXIUCKIgBweAScHC8dWmVxsiFpVkJUoG0JvpXbIZCR8JHeV8+Ny4qSQy9haoce94uzXFjZRyq45o5AXDCAKTghjOfpaw3WB3sQ99eQnDEf320Ree/VU79ZKz9IS9XDbVRSZidb6YCjvj0zPAy+PTY+vj09PK/JlD6yq9WBdxQXgTBoxckULWqMQg5xVHQBxQy+PR4MMTo1Frp0ussxPT09OTw/EBUkbVI1kNnzvpqhoqwBohyVi1ugzY8hlid9XUTglANxGEWGWthbcdyqdTCI0u2PDT4/PTw9");
        private static int[] order = new int[] { 7,13,12,8,8,10,9,11,10,13,13,11,12,13,14 };
        private static int key = 60;

        /// <summary>
        /// This class keeps no copy of the result, so every call runs the helper again on the same
        /// static fields.
        /// </summary>
        public static byte[] Data() {
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
