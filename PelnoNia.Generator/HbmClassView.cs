/*
 * A FrogView that carries an Entity and reports its kind as "HbmClassView". Assigning Entity runs
 * the virtual EntityChanged hook for subclasses and then clears IsChanged, so loading an entity
 * never counts as an edit. NeedEntity defaults to true for subclasses to override.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace PelnoNia.Generator
{
	/// <summary>
	/// HbmClassView 的摘要说明。
	/// </summary>
    public class HbmClassView : FrogView
    {
        #region 被设计器管理的变量
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
        private System.ComponentModel.Container components = null;
        #endregion


        private Entity mEntity;
        /// <summary>
        /// 生成的NHibernate 映射对象
        /// </summary>
        public Entity Entity
        {
            get{ return mEntity;}
            set{ mEntity=value ;
            EntityChanged();
            // Cleared after the hook runs, so anything EntityChanged marks as changed is reset.
            IsChanged=false;
            }
        }

        /// <summary>
        /// 是否需要赋予Entity值
        /// </summary>
        public virtual bool NeedEntity
        { get { return true; } }
        /// <summary>
        /// 设置了新的实体对象
        /// </summary>
        public virtual void EntityChanged()
        {

        }

        public HbmClassView()
		{

            InitializeComponent();
            IsChanged=false;

        }

        	/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

        /// <summary>
        /// View 类型
        /// </summary>
        public override string  FrogKind
        {

            // CodePlanel.Show reuses a hosted control only when this string matches, so each view
            // class needs its own value.
            get { return "HbmClassView"; }
        }
        #region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
        #endregion



    }

}
