/*
 * Tree node for a logged command. It stores only the command's UUId in Tag and looks the command
 * up in the shared command list when asked.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    using System.Linq;
    using System.Windows.Forms;

    [System.Serializable]
    public class LogTreeNode : TreeNode
    {
        #region properties
        /// <summary>
        /// Returns the Command associated to this node
        /// </summary>
        public IDosCommand Command
        {
            get
            {
                // Searched on every access; returns null when no command has that UUId.
                return (from c in CatToolServices.Instance.CommandList
                        where c.UUId == (string)Tag
                        select c).FirstOrDefault();
            }
        }

        #endregion

        #region constructors

        public LogTreeNode(string title, string dosCommandUuId)
            : base(title)
        {
            Tag = dosCommandUuId;
        }

        #endregion

        public override System.Object Clone()
        {
            // Only the text and the tag are copied.
            return new LogTreeNode(Text, Tag as string);
        }
    }
}
