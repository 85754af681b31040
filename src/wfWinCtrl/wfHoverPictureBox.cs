/*
 * A picture box that swaps its back color, background image and foreground image between two
 * configured sets: one while the mouse rests over it, the other after the mouse leaves. The six
 * properties only store values. Nothing is applied until the first hover or leave event, so until
 * then the control shows whatever its base properties hold.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace CyveZo.wfWinCtrl
{
    /// <summary>
    /// 背景色和图片会随鼠标滑过而改变的picturebox(wfHoverPictureBox)
    /// </summary>
    public class wfHoverPictureBox : PictureBox
    {
        Image m_LeaveBgImage;
        Image m_HoverBgImage;
        Image m_LeaveImage;
        Image m_HoverImage;

        /// <summary>
        /// Both colors default to transparent, so unless they are set, hover and leave replace any
        /// back color assigned at design time.
        /// </summary>
        Color m_LeaveBackColor = Color.Transparent;
        Color m_HoverBackColor = Color.Transparent;
        //构建函数
        public wfHoverPictureBox()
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
        public Image LeaveBgImage
        {
            get
            {
                return m_LeaveBgImage;
            }
            set
            {
                m_LeaveBgImage = value;
            }
        }
        public Image HoverBgImage
        {
            get
            {
                return m_HoverBgImage;
            }
            set
            {
                m_HoverBgImage = value;
            }
        }
        public Image LeaveImage
        {
            get
            {
                return m_LeaveImage;
            }
            set
            {
                m_LeaveImage = value;
            }
        }
        public Image HoverImage
        {
            get
            {
                return m_HoverImage;
            }
            set
            {
                m_HoverImage = value;
            }
        }
        /// <summary>
        /// Restores the leave set; an image property left unset is null, so the corresponding image
        /// is cleared.
        /// </summary>
        protected override void OnMouseLeave(System.EventArgs e)
        {
            BackColor = m_LeaveBackColor;
            BackgroundImage = m_LeaveBgImage;
            this.Image = m_LeaveImage;
            // The base is called after the swap, so MouseLeave handlers already see the leave
            // state.
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Runs on the hover event, which fires only after the pointer has rested briefly, not on
        /// entry, so the swap lags behind the pointer's arrival.
        /// </summary>
        protected override void OnMouseHover(System.EventArgs e)
        {
            BackColor = m_HoverBackColor;
            BackgroundImage = m_HoverBgImage;
            this.Image = m_HoverImage;
            base.OnMouseHover(e);
        }
    }
}
