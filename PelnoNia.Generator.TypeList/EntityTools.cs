using PelnoNia.Generator;
using System.Windows.Forms;
using PelnoNia.Generator.Enumspace;
namespace PelnoNia.Generator.TypeList
{
    public class EntityTools
    {
        public static void BindEntity(ComboBox pComboBox,FrogObjectCollection pFrogs)
        {
            foreach (FrogObject chilren in pFrogs)
            {
                if (chilren is Entity && ((Entity)chilren).Kind == EntityKinds.Entity)
                    pComboBox.Items.Add((Entity)chilren);
                FrogObjectCollection chilrenchilren = chilren.GetChildrenFrog();
                if (chilrenchilren != null && chilrenchilren.Count > 0)

                    BindEntity(pComboBox, chilrenchilren);
            }
        }
        public static void BindEnumobject(ComboBox pComboBox, FrogObjectCollection pFrogs)
        {
            foreach (FrogObject chilren in pFrogs)
            {
                if(chilren is Enumspace.EnumObject )
                    pComboBox.Items.Add(chilren);
                FrogObjectCollection chilrenchilren = chilren.GetChildrenFrog();
                if (chilrenchilren != null && chilrenchilren.Count > 0)

                    BindEnumobject(pComboBox, chilrenchilren);
             

            }
        }
        public static void BindEntityProperties(ComboBox pComboBox, Entity entity)
        {
            for (int i = 0; i < entity.MemberPropertys.Count; i++)
            {
                MemberProperty membrprop = entity.MemberPropertys[i];

                pComboBox.Items.Add(membrprop);

            }
        }
        // Metodo que obten las propiedades excepto la clave primaria
        public static void BindEntityNotPrimaryKeyProperties(ComboBox pComboBox, Entity entity)
        {
            for (int i = 0; i < entity.MemberPropertys.Count; i++)
            {
                MemberProperty membrprop = entity.MemberPropertys[i];
                if (entity.IsPrimaryKey(membrprop)) continue;
                pComboBox.Items.Add(membrprop);

            }

           
        }
       

    }
}
