/*
 * Orders ColumnType objects by TypeName through a CompareInfo, invariant culture by default or a
 * given culture.
 */
using System.Globalization;
using System.Collections;

namespace PelnoNia.Generator
{
    internal class ColumnTypeComparer : System.Collections.IComparer 
    {
        internal static readonly ColumnTypeComparer Default = new ColumnTypeComparer();
        private CompareInfo m_compareInfo;

        internal ColumnTypeComparer()
        {
            this.m_compareInfo = CultureInfo.InvariantCulture.CompareInfo;
        }

        internal ColumnTypeComparer(CultureInfo curCultureInfo)
        {
            this.m_compareInfo = curCultureInfo.CompareInfo;
        }

        int System.Collections.IComparer.Compare(object x, object y)
        {
            ColumnType xObj =  x as ColumnType;
            ColumnType yObj =y as ColumnType ;

            if (xObj!=null &&yObj!=null)
                return this.m_compareInfo.Compare(xObj.TypeName, yObj.TypeName);

            // Used whenever either side is not a ColumnType; Comparer.Default sorts null first and
            // throws ArgumentException when neither argument implements IComparable.
            return Comparer.Default.Compare( x, y); 
        }
 

    }

} 
