/*
 * Fixed-size dialog for picking or typing a port name in comboBox1; OK or Enter gives
 * DialogResult.OK.
 */
using System.Windows.Forms;

namespace RalleZo
{
    public partial class GetCom : Form
    {
        public GetCom()
        {
            InitializeComponent();
        }
    } //class
} //namespace
