/*
 * Converts between a 1-to-14 exposure index and its tabulated value (100 to 1000 in steps of 100,
 * then 2000, 3000, 5000 and 8000) in both directions. ExpToint rounds a value up to the next table
 * entry and also stores that index in the shared expValue field, while ExpTouint reads the table
 * forward, so ExpToint(ExpTouint(n)) gives back n for every n from 1 to 14.
 */
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Font = System.Drawing.Font;
using Rectangle = System.Drawing.Rectangle;
using Veltetec.oComponent;

#pragma warning disable 0168
#pragma warning disable 0219

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Returns the table value for an index, for example 12 gives 3000.
        /// </summary>
        private uint ExpTouint(uint expValue)
        {
            uint result = 0;

            switch (expValue)
            {
                case 1:
                    result = 100;
                    break;

                case 2:
                    result = 200;
                    break;

                case 3:
                    result = 300;
                    break;

                case 4:
                    result = 400;
                    break;

                case 5:
                    result = 500;
                    break;

                case 6:
                    result = 600;
                    break;

                case 7:
                    result = 700;
                    break;

                case 8:
                    result = 800;
                    break;

                case 9:
                    result = 900;
                    break;

                case 10:
                    result = 1000;
                    break;

                case 11:
                    result = 2000;
                    break;

                case 12:
                    result = 3000;
                    break;

                case 13:
                    result = 5000;
                    break;

                case 14:
                    result = 8000;
                    break;

                // Index 0 and any index above 14 fall here and yield 100, the same as index 1.
                default:
                    result = 100;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Finds the bucket whose upper bound is the first table value at or above the input,
        /// writes it to expValue and returns it as an int; for example 250 lands in (200, 300] and
        /// gives 3.
        /// </summary>
        private int ExpToint(uint wExpTimeMax)
        {
            // Each range includes its upper bound, so 100 gives 1 and 101 gives 2.
            if (wExpTimeMax >= 0 && wExpTimeMax <= 100)
            {
                expValue = 1;
            }
            else if (wExpTimeMax > 100 && wExpTimeMax <= 200)
            {
                expValue = 2;
            }
            else if (wExpTimeMax > 200 && wExpTimeMax <= 300)
            {
                expValue = 3;
            }
            else if (wExpTimeMax > 300 && wExpTimeMax <= 400)
            {
                expValue = 4;
            }
            else if (wExpTimeMax > 400 && wExpTimeMax <= 500)
            {
                expValue = 5;
            }
            else if (wExpTimeMax > 500 && wExpTimeMax <= 600)
            {
                expValue = 6;
            }
            else if (wExpTimeMax > 600 && wExpTimeMax <= 700)
            {
                expValue = 7;
            }
            else if (wExpTimeMax > 700 && wExpTimeMax <= 800)
            {
                expValue = 8;
            }
            else if (wExpTimeMax > 800 && wExpTimeMax <= 900)
            {
                expValue = 9;
            }
            else if (wExpTimeMax > 900 && wExpTimeMax <= 1000)
            {
                expValue = 10;
            }
            else if (wExpTimeMax > 1000 && wExpTimeMax <= 2000)
            {
                expValue = 11;
            }
            else if (wExpTimeMax > 2000 && wExpTimeMax <= 3000)
            {
                expValue = 12;
            }
            else if (wExpTimeMax > 3000 && wExpTimeMax <= 5000)
            {
                expValue = 13;
            }
            else if (wExpTimeMax > 5000 && wExpTimeMax <= 8000)
            {
                expValue = 14;
            }
            // Inputs above 8000 match no branch, so expValue keeps its earlier value and that is
            // what is returned.
            return (int) expValue;
        }
    }
}
