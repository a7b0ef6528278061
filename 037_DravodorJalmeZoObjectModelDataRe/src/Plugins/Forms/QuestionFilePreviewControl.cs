using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	/// <summary>
	/// Represents control for display file as a question icon.
	/// This control is not public and not browsable for designer and toolbox.
	/// It is only for internal using.
	/// </summary>
	[Browsable( false )]
	[ToolboxItem( false )]
	public partial class QuestionFilePreviewControl : UserControl
	{
		public QuestionFilePreviewControl()
		{
			InitializeComponent();

			// Read once per control; later setting changes do not affect existing instances.
			var textSize = View.ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;

			// Sizes below 9, including 0, keep the designer font from resources.
			if ( textSize == 0 || textSize < 9 )
			{
				return;
			}
			// Clamped, so any larger setting gets the 17-point font.
			if ( textSize > 12 )
			{
				textSize = 12;
			}
			// Font size is the setting plus 5 points, e.g. 10 gives 15F. The font family is kept.
			switch ( textSize )
			{
				case 9:
					_QuestionLinkLabel.Font = new System.Drawing.Font( _QuestionLinkLabel.Font.FontFamily, 14F );
					break;

				case 10:
					_QuestionLinkLabel.Font = new System.Drawing.Font( _QuestionLinkLabel.Font.FontFamily, 15F );
					break;

				case 11:
					_QuestionLinkLabel.Font = new System.Drawing.Font( _QuestionLinkLabel.Font.FontFamily, 16F );
					break;

				case 12:
					_QuestionLinkLabel.Font = new System.Drawing.Font( _QuestionLinkLabel.Font.FontFamily, 17F );
					break;

				default:
					break;
			}
		}

		public LinkLabel QuestionLabel
		{
			get
			{
				return _QuestionLinkLabel;
			}
		}
	}
}
