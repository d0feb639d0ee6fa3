/*
 * Turns a property's list-display parameter string into a CodeDom attribute declaration, and
 * supplies the editor control for that parameter. Generator parses the string with
 * FieldListParaString and emits four named arguments, while GetGeneratorControl returns a new
 * FieldListAttrCtl on each call.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.CodeDom;

namespace PelnoNia.Generator.TypeList
{
    // For Write A Attribute..
    namespace CustomAttr
    {
        public class FieldListAttributeGenerator : CodeAttribute.CodeAttributeGenerator
        {
            public override CodeAttribute.GeneratorUserControl GetGeneratorControl()
            {
                return new FieldListAttrCtl();
            }

            public override System.CodeDom.CodeAttributeDeclaration Generator(MemberProperty pProperty, string pName, string pParameter)
            {
                FieldListParaString para = new FieldListParaString(pParameter);
                CodeAttributeDeclaration codeAttributeDeclaration = new CodeAttributeDeclaration();
                codeAttributeDeclaration.Name = pName;
                codeAttributeDeclaration.Arguments.Add(new CodeAttributeArgument("ListPos", new CodePrimitiveExpression(para.Position)));
                // PositionWidth is a string, so ListWidth is emitted as a string literal such as
                // "80", while ListPos is an int literal; an empty parameter string leaves Caption
                // and Format null, which CodePrimitiveExpression renders as a null literal.
                codeAttributeDeclaration.Arguments.Add(new CodeAttributeArgument("ListWidth", new CodePrimitiveExpression(para.PositionWidth)));
                codeAttributeDeclaration.Arguments.Add(new CodeAttributeArgument("Caption", new CodePrimitiveExpression(para.Caption)));
                codeAttributeDeclaration.Arguments.Add(new CodeAttributeArgument("Format", new CodePrimitiveExpression(para.FormatString)));
                return codeAttributeDeclaration;
            }
        }
    }
}
