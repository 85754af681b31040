using System;
using System.Windows.Forms;
using System.Drawing;


namespace CyveZo.wfWinCtrl
{
    /// <summary>
    /// 背景色和前景色会随鼠标滑过而改变的label(wfHoverLabel)
    /// </summary>
    public class wfHoverLabel : Label
    {
        Color m_LeaveBackColor = Color.Transparent;
        Color m_HoverBackColor = Color.Transparent;
        Color m_LeaveForeColor = SystemColors.ControlText;
        Color m_HoverForeColor = SystemColors.ControlText;
        //构建函数
        public wfHoverLabel()
            : base()
        {
        }
        public Color LeaveBackColor
        {
            get
            {
                return m_LeaveBackColor;
            }
            set
            {
                m_LeaveBackColor = value;
            }
        }
        public Color HoverBackColor
        {
            get
            {
                return m_HoverBackColor;
            }
            set
            {
                m_HoverBackColor = value;
            }
        }
        public Color LeaveForeColor
        {
            get
            {
                return m_LeaveForeColor;
            }
            set
            {
                m_LeaveForeColor = value;
            }
        }
        public Color HoverForeColor
        {
            get
            {
                return m_HoverForeColor;
            }
            set
            {
                m_HoverForeColor = value;
            }
        }
        protected override void OnMouseLeave(System.EventArgs e)
        {
            BackColor = m_LeaveBackColor;
            ForeColor = m_LeaveForeColor;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseHover(System.EventArgs e)
        {
            BackColor = m_HoverBackColor;
            ForeColor = m_HoverForeColor;
            base.OnMouseHover(e);
        }
    }
}
