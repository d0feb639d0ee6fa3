/*
 * Plain holder for one move of an entity into a group, pairing the model objects with the tree
 * nodes that stand for them; it only stores the four values and performs no move itself.
 */
using System.Windows.Forms;

namespace PelnoNia.Generator.Windows.Forms.Goto
{
    /// <summary>
    /// “转到”菜单项对应的移动：把实体移到组
    /// </summary>
    public class GotoItem
    {
        private Entity mEntity;
        private ObjectGroup mToGroup;
        /// <summary>
        /// Tree-side counterpart of Entity; nothing here keeps the two in step, so callers set
        /// both.
        /// </summary>
        private TreeNode mMoveNode;
        private TreeNode mToNode;

        /// <summary>
        /// 要移动的实体
        /// </summary>
        public Entity Entity
        {
            get { return mEntity; }
            set { mEntity = value; }
        }

        /// <summary>
        /// 目标组
        /// </summary>
        public ObjectGroup ToGroup
        {
            get { return mToGroup; }
            set { mToGroup = value; }
        }

        /// <summary>
        /// 要移动的节点
        /// </summary>
        public TreeNode MoveNode
        {
            get { return mMoveNode; }
            set { mMoveNode = value; }
        }

        /// <summary>
        /// 目标节点
        /// </summary>
        public TreeNode ToNode
        {
            get { return mToNode; }
            set { mToNode = value; }
        }
    }
}
