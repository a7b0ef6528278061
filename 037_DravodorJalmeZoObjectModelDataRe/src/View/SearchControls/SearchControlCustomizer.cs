namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Adjusts a SearchControl for narrow hosts: its search and clear buttons show images instead
    /// of their captions (which stay as tool tips) and shrink to the image.
    /// Written for the rebuild from its callers (the department/user picker controls of
    /// View/BusinessLogic/UserDepartmentControl).
    /// </summary>
    public class SearchControlCustomizer
    {
        private const int _ButtonPadding = 8;

        private readonly SearchControl _SearchControl;

        public SearchControlCustomizer(SearchControl searchControl)
        {
            if (searchControl == null)
                throw new ArgumentNullException("searchControl");
            _SearchControl = searchControl;
        }

        /// <summary>
        /// Puts the images on the search and clear buttons and narrows them; a null image leaves
        /// its button as it is.
        /// </summary>
        public void SetImagesAndShrinkButtons(Image searchImage, Image clearImage)
        {
            _SetImageAndShrink(_SearchControl.SearchButton, searchImage);
            _SetImageAndShrink(_SearchControl.ClearButton, clearImage);
            _SearchControl.PerformLayout();
        }

        private static void _SetImageAndShrink(Button button, Image image)
        {
            if (button == null || image == null)
                return;

            if (!string.IsNullOrEmpty(button.Text))
            {
                ToolTip toolTip = new ToolTip();
                toolTip.SetToolTip(button, button.Text);
                button.Disposed += delegate { toolTip.Dispose(); };
            }

            button.Image = image;
            button.ImageAlign = ContentAlignment.MiddleCenter;
            button.Text = string.Empty;
            button.Width = image.Width + _ButtonPadding;
        }
    }
}
