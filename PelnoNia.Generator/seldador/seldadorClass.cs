/*
 * Plain data class with two integer properties, a 32-bit Column2 and a 16-bit Column1, each backed
 * by its own private field.
 */
using System;

namespace seldador
{
    public class seldadorClass
    {
        public seldadorClass() { }

        private Int32 mColumn2;

        public Int32 Column2
        {
            get { return mColumn2; }
            set { mColumn2 = value; }
        }

        private Int16 mColumn1;

        public Int16 Column1
        {
            get { return mColumn1; }
            set { mColumn1 = value; }
        }
    }
}
