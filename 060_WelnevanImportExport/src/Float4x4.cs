using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// 4×4 float matrix, filled row by row from 16 values.
    /// </summary>
    class Float4x4
    {
        private float[,] m_Numbers = new float[4, 4];

        #region Method: Float4x4
        /// <summary>
        /// Generiert ein Float4x4 aus einen Array von floats
        /// </summary>
        /// <param name="numbers">Float-Array, daß die Zahlen für die Matrix enthält</param>
        public Float4x4(float[] numbers)
        {
            int count_x = 0;
            int count_y = 0;
            // Every 4 values start a new row, so value 5 lands at row 1, column 1. Fewer than 16
            // values throws, and extra values are ignored.
            for (int i = 0; i < 16; i++)
            {
                if (i > 0
                    && i % 4 == 0)
                {
                    count_y = 0;
                    count_x++;
                }
                m_Numbers[count_x, count_y++] = numbers[i];
            }
        }

        /// <summary>
        /// Generiert ein Float4x4 aus einer Liste von floats
        /// </summary>
        /// <param name="numbers">Liste, die die Zahlen f?r die Matrix enthält</param>
        public Float4x4(List<float> numbers) : this(numbers.ToArray()) { }

        #endregion

        /// <summary>
        /// Outputs 16 values in row order with two decimals and invariant culture, separated by
        /// single spaces with no trailing space.
        /// </summary>
        public override string ToString()
        {
            string result = "";
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    result += string.Format(CultureInfo.InvariantCulture, "{0:0.00}", m_Numbers[i, j]) + " ";
                }
            }

            return result.TrimEnd(new char[] { ' ' });
        }
    }
}
