using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Shows one of its children at a time, like the frames of a sprite sequence.
    /// </summary>
    public class ObjectSequence : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] _children;

        [SerializeField]
        private uint currentChildIndex;

        /// <summary>
        /// The frames in order. When the scene sets none, they are taken once from the direct
        /// children.
        /// </summary>
        public GameObject[] children
        {
            get
            {
                if (this._children == null || this._children.Length == 0)
                {
                    this._children = new GameObject[this.transform.childCount];
                    for (int i = 0; i < this._children.Length; i++)
                        this._children[i] = this.transform.GetChild(i).gameObject;
                }
                return this._children;
            }
            set
            {
                this._children = value;
            }
        }

        public uint CurrentChildIndex
        {
            get
            {
                return this.currentChildIndex;
            }
        }

        public GameObject CurrentChild
        {
            get
            {
                return this.children[this.currentChildIndex];
            }
        }

        /// <summary>
        /// Shows the child at index and hides the others.
        /// </summary>
        public void setCurrentChildIndex(int index)
        {
            GameObject[] all = this.children;
            for (int i = 0; i < all.Length; i++)
                all[i].SetActive(i == index);
            this.currentChildIndex = (uint)index;
        }
    }
}
