using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Events
{
    public enum KeyboardEventType
    {
        UP, DOWN, PRESSED
    }

    public enum MouseEventType
    {
        CLICK, DOUBLE_CLICK, OVER, ENTER, DOWN, PRESSED, UP, EXIT
    }

    /// <summary>
    /// Watches the added keys and the keys mapped to them, and raises KeyBoardEvent with DOWN on a
    /// press and UP on a release, naming the watched key.
    /// </summary>
    public class KeyboardEventSystem : MonoBehaviour
    {
        public delegate void KeyboardDelegate(KeyboardEventType type, KeyCode key);

        public event KeyboardDelegate KeyBoardEvent;

        /// <summary>
        /// Shared instance, created on demand by getInstance.
        /// </summary>
        private static KeyboardEventSystem instance;

        private List<KeyCode> keys = new List<KeyCode>();
        private Dictionary<KeyCode, KeyCode> maps = new Dictionary<KeyCode, KeyCode>();

        public static KeyboardEventSystem getInstance()
        {
            if (instance == null)
                instance = new GameObject("KeyboardEventSystem").AddComponent<KeyboardEventSystem>();
            return instance;
        }

        /// <summary>
        /// Drops the current instance with its keys and handlers.
        /// </summary>
        public static void reset()
        {
            if (instance != null)
                Destroy(instance.gameObject);
            // Destroy takes effect later in the frame. Clearing the field now makes the next
            // getInstance build a fresh object.
            instance = null;
        }

        public void addKey(KeyCode[] keys)
        {
            // Duplicates are kept, so a key added twice is dispatched twice per press.
            this.keys.AddRange(keys);
        }

        /// <summary>
        /// The key from reports itself as the key to.
        /// </summary>
        public void addMap(KeyCode from, KeyCode to)
        {
            // A later mapping from the same key replaces the earlier one.
            this.maps[from] = to;
        }

        public bool isPressed(KeyCode key)
        {
            if (Input.GetKey(key))
                return true;
            foreach (KeyValuePair<KeyCode, KeyCode> map in this.maps)
            {
                // A target key also counts as pressed while any key mapped to it is held.
                if (map.Value == key && Input.GetKey(map.Key))
                    return true;
            }
            return false;
        }

        void Update()
        {
            foreach (KeyCode key in this.keys)
                this.dispatch(key, key);
            foreach (KeyValuePair<KeyCode, KeyCode> map in this.maps)
                this.dispatch(map.Key, map.Value);
        }

        private void dispatch(KeyCode key, KeyCode reported)
        {
            // Does nothing while no handler is subscribed.
            if (KeyBoardEvent == null)
                return;
            if (Input.GetKeyDown(key))
                KeyBoardEvent(KeyboardEventType.DOWN, reported);
            if (Input.GetKeyUp(key))
                KeyBoardEvent(KeyboardEventType.UP, reported);
        }
    }
}
