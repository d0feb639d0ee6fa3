/*
 * Fills WinForms combo boxes with objects from the generator's object tree or from one entity,
 * adding to whatever items the box already holds. The two tree binders walk each node's
 * GetChildrenFrog depth first, so a matching parent is added before its matching descendants.
 */
using PelnoNia.Generator;
using System.Windows.Forms;
using PelnoNia.Generator.Enumspace;
namespace PelnoNia.Generator.TypeList
{
    public class EntityTools
    {
        public static void BindEntity(ComboBox pComboBox,FrogObjectCollection pFrogs)
        {
            foreach (FrogObject child in pFrogs)
            {
                // Entities of other kinds are not added, but their children are still searched.
                if (child is Entity && ((Entity)child).Kind == EntityKinds.Entity)
                    pComboBox.Items.Add(child);
                FrogObjectCollection children = child.GetChildrenFrog();
                if (children != null && children.Count > 0)

                    BindEntity(pComboBox, children);
            }
        }
        public static void BindEnumobject(ComboBox pComboBox, FrogObjectCollection pFrogs)
        {
            foreach (FrogObject child in pFrogs)
            {
                if(child is Enumspace.EnumObject )
                    pComboBox.Items.Add(child);
                FrogObjectCollection children = child.GetChildrenFrog();
                if (children != null && children.Count > 0)

                    BindEnumobject(pComboBox, children);
             

            }
        }
        public static void BindEntityProperties(ComboBox pComboBox, Entity entity)
        {
            // Every member property is added, in list order.
            for (int i = 0; i < entity.MemberPropertys.Count; i++)
            {
                MemberProperty property = entity.MemberPropertys[i];

                pComboBox.Items.Add(property);

            }
        }
        // Metodo que obten las propiedades excepto la clave primaria
        public static void BindEntityNotPrimaryKeyProperties(ComboBox pComboBox, Entity entity)
        {
            for (int i = 0; i < entity.MemberPropertys.Count; i++)
            {
                MemberProperty property = entity.MemberPropertys[i];
                // Members that the entity's own IsPrimaryKey check reports as primary keys are
                // left out.
                if (entity.IsPrimaryKey(property)) continue;
                pComboBox.Items.Add(property);

            }

           
        }
       

    }
}
