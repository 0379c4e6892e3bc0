/*
 * Declares public fields on MainForm: five list-view column headers, a picture box, two TipButton
 * controls and the OCR thread reference. None of them has an initializer, so each stays null until
 * some other code assigns it.
 */
using System.IO.Ports;
using System.Windows.Forms;
using Veltetec.oComponent;
using AxKoDrawLib;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        public System.Windows.Forms.ColumnHeader Header1;
        public System.Windows.Forms.ColumnHeader Header2;
        public System.Windows.Forms.ColumnHeader Header3;
        public System.Windows.Forms.ColumnHeader Header4;
        public System.Windows.Forms.ColumnHeader Header5;
        public PictureBox pictureBox2;




        public TipButton IPCam_BtHeightMode;
        public TipButton IPCam_BtSpeedMode;








        /// <summary>
        /// Thread running OcrStart. Each language switch replaces this reference with a new thread.
        /// </summary>
        public System.Threading.Thread oThread;




       
    }
}
