/*
 * WinForms control subclasses for the forms. Each constructor adds the control to the given
 * container, so disposing the container disposes the control. The file adds a digits-only text box
 * mode, a button that draws its own text and a tab control that carries a style settings object.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DataTrans.Com
{
    /// <summary>
    /// 带数据类型的复选框
    /// </summary>
    public class CheckBoxEx : CheckBox
    {
        public DataType dataType { get; set; }

        public CheckBoxEx(IContainer container)
        {
            // Designer-created controls register here to be disposed with the form's components
            // container.
            container.Add(this);
        }
    }

    /// <summary>
    /// 文本框，TextType为1时只允许输入数字
    /// </summary>
    public class TextBoxEx : TextBox
    {
        public int TextType { get; set; }

        public TextBoxEx(IContainer container)
        {
            container.Add(this);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters pass so keys such as backspace still work; any other non-digit is
            // swallowed by marking the event handled.
            if (TextType == 1 && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }

    /// <summary>
    /// 按钮
    /// </summary>
    public class ButtonEx : Button
    {
        public ButtonEx(IContainer container)
        {
            container.Add(this);
        }

        //设计器将前景色设为透明，文字由按钮自行绘制
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Text is drawn after the base paint so it sits on top, centred, and grey when the
            // button is disabled.
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? SystemColors.ControlText : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    public enum TabStyle
    {
        None,
        VisualStudio
    }

    /// <summary>
    /// 页签样式设置
    /// </summary>
    public class TabStyleProvider
    {
        public Color BorderColor { get; set; }
        public Color BorderColorHot { get; set; }
        public Color BorderColorSelected { get; set; }
        public Color CloserColor { get; set; }
        public bool FocusTrack { get; set; }
        public bool HotTrack { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public float Opacity { get; set; }
        public int Overlap { get; set; }
        public Point Padding { get; set; }
        public bool ShowTabCloser { get; set; }
        public Color TextColor { get; set; }
        public Color TextColorDisabled { get; set; }
        public Color TextColorSelected { get; set; }
    }

    /// <summary>
    /// 页签控件
    /// </summary>
    public class TabControlNav : TabControl
    {
        private readonly TabStyleProvider _styleProvider = new TabStyleProvider();

        public TabStyle DisplayStyle { get; set; }

        /// <summary>
        /// Content serialization makes the designer save the provider's individual properties; the
        /// getter always returns the one instance created with the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TabStyleProvider DisplayStyleProvider
        {
            get { return _styleProvider; }
        }
    }
}
