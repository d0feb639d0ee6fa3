/*
 * Imports enums from an XML file into a FrogContainer. Each child element of the root becomes an
 * EnumObject, read from its Name, DocDescription, Memo, BaseTypeName and FieldList children, and
 * is appended to the container's top-level Frogs.
 */
using PelnoNia.Generator.Enumspace;
using System.Xml;

namespace PelnoNia.Generator.Tools
{
    public class FrogFileEnum
    {
        private string fileName;

        public FrogFileEnum(string pFileFullName)
        {
            fileName = pFileFullName;
        }

        /// <summary>
        /// 生成
        /// </summary>
        /// <param name="pFrogContainer"></param>
        /// <returns></returns>
        public bool Build(FrogContainer pFrogContainer)
        {
            bool tRtn = false;
            XmlDocument tDoc = new XmlDocument();
            // A file that cannot be loaded or parsed returns false and leaves the container
            // untouched. Errors after loading, such as a bad Value, are not caught here.
            try
            {
                tDoc.Load(fileName);
                tRtn = true;
            }
            catch
            {

            }
            if (!tRtn)
                return false;

            // Enums are appended in document order after the objects already present, with no
            // check for existing names. A root with no children still returns true.
            foreach (XmlNode tEnumNode in tDoc.DocumentElement.ChildNodes)
            {
                FrogObject tEnum = getEnumObj(tEnumNode);
                if (tEnum != null)
                    pFrogContainer.Frogs.Add(tEnum);
            }
            return true;
        }

        private void buildEnumObj(FrogObjectCollection pContainer, XmlNode pNode)
        {
            // Parses a node exactly as getEnumObj does, but adds the result to the given
            // collection instead of returning it.
            EnumObject tEnum = new EnumObject();
            foreach (XmlNode tNode in pNode.ChildNodes)
            {
                switch (tNode.Name)
                {
                    case "Name":
                        tEnum.Name = tNode.InnerText;
                        break;
                    case "DocDescription":
                        tEnum.DocDescription = tNode.InnerText;
                        break;
                    case "Memo":
                        tEnum.Memo = tNode.InnerText;
                        break;
                    case "BaseTypeName":
                        tEnum.BaseTypeName = tNode.InnerText;
                        break;
                    case "FieldList":
                        buildEnumFields(tEnum, tNode);
                        break;
                }
            }

            pContainer.Add(tEnum);
        }

        private FrogObject getEnumObj(XmlNode pNode)
        {
            EnumObject tEnum = new EnumObject();
            foreach (XmlNode tNode in pNode.ChildNodes)
            {
                // Unknown child elements are ignored. A repeated element overwrites the earlier
                // value, and a missing one leaves the EnumObject's default.
                switch (tNode.Name)
                {
                    case "Name":
                        tEnum.Name = tNode.InnerText;
                        break;
                    case "DocDescription":
                        tEnum.DocDescription = tNode.InnerText;
                        break;
                    case "Memo":
                        tEnum.Memo = tNode.InnerText;
                        break;
                    case "BaseTypeName":
                        tEnum.BaseTypeName = tNode.InnerText;
                        break;
                    case "FieldList":
                        buildEnumFields(tEnum, tNode);
                        break;
                }
            }
            return tEnum;
        }

        private void buildEnumFields(EnumObject enumObj, XmlNode pNode)
        {
            // Every child of FieldList becomes one field, in document order, whatever its element
            // name. For example, <Field><Name>Red</Name><Value>2</Value></Field> adds Red = 2.
            foreach (XmlNode tFieldNode in pNode.ChildNodes)
            {
                EnumField tField = new EnumField();
                foreach (XmlNode tNode in tFieldNode.ChildNodes)
                {
                    switch (tNode.Name)
                    {
                        case "Name":
                            tField.Name = tNode.InnerText;
                            break;
                        case "Value":
                            // int.Parse throws FormatException on non-numeric text and
                            // OverflowException outside the Int32 range, and either ends the whole
                            // Build. A field without a Value keeps EnumField's default.
                            tField.Value = int.Parse(tNode.InnerText);
                            break;
                        case "DocDescription":
                            tField.DocDescription = tNode.InnerText;
                            break;
                        case "Memo":
                            tField.Memo = tNode.InnerText;
                            break;
                    }
                }
                enumObj.FieldList.Add(tField);
            }

        }
    }
}
