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

            foreach (XmlNode tNodeE in tDoc.DocumentElement.ChildNodes)
            {
                FrogObject tEnum = getEnumObj(tNodeE);
                if (tEnum != null)
                    pFrogContainer.Frogs.Add(tEnum);
            }
            return true;
        }

        private void buildEnumObj(FrogObjectCollection pContains, XmlNode pNode)
        {
            EnumObject tR = new EnumObject();
            foreach (XmlNode tNode in pNode.ChildNodes)
            {
                switch (tNode.Name)
                {
                    case "Name":
                        tR.Name = tNode.InnerText;
                        break;
                    case "DocDescription":
                        tR.DocDescription = tNode.InnerText;
                        break;
                    case "Memo":
                        tR.Memo = tNode.InnerText;
                        break;
                    case "BaseTypeName":
                        tR.BaseTypeName = tNode.InnerText;
                        break;
                    case "FieldList":
                        buildEnumFields(tR, tNode);
                        break;
                }
            }

            pContains.Add(tR);
        }

        private FrogObject getEnumObj(XmlNode pNode)
        {
            EnumObject tR = new EnumObject();
            foreach (XmlNode tNode in pNode.ChildNodes)
            {
                switch (tNode.Name)
                {
                    case "Name":
                        tR.Name = tNode.InnerText;
                        break;
                    case "DocDescription":
                        tR.DocDescription = tNode.InnerText;
                        break;
                    case "Memo":
                        tR.Memo = tNode.InnerText;
                        break;
                    case "BaseTypeName":
                        tR.BaseTypeName = tNode.InnerText;
                        break;
                    case "FieldList":
                        buildEnumFields(tR, tNode);
                        break;
                }
            }
            return tR;
        }

        private void buildEnumFields(EnumObject enumObj, XmlNode pNode)
        {
            foreach (XmlNode tFieldList in pNode.ChildNodes)
            {
                EnumField tR = new EnumField();
                foreach (XmlNode tNode in tFieldList.ChildNodes)
                {
                    switch (tNode.Name)
                    {
                        case "Name":
                            tR.Name = tNode.InnerText;
                            break;
                        case "Value":
                            tR.Value = int.Parse(tNode.InnerText);
                            break;
                        case "DocDescription":
                            tR.DocDescription = tNode.InnerText;
                            break;
                        case "Memo":
                            tR.Memo = tNode.InnerText;
                            break;
                    }
                }
                enumObj.FieldList.Add(tR);
            }

        }
    }
}
