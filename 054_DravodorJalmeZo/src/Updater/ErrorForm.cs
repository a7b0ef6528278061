/*
 * Shows a fixed dialog with an icon, a caption and description taken from resources, and a message
 * label filled from ErrorMessage. The message is copied into the label once, when the form loads,
 * and the single button closes the form.
 */
using System;
using System.ComponentModel;

namespace Dravodor.JalmeZo.Updater
{
  /// <summary>
  /// Форма для вывода сообщения об оибке.
  /// </summary>
  public class ErrorForm : System.Windows.Forms.Form
  {
    #region Свойства

    /// <summary>
    /// Сообщение об ошибке
    /// </summary>
    public string ErrorMessage
    {
      get;
      set;
    }

    #endregion Свойства

    #region Конструкторы

    public ErrorForm()
    {
      InitializeComponent();
    }

    #endregion Конструкторы

    #region Методы обработки событий

    private void ErrorForm_Load(object sender, EventArgs e)
    {

      // ErrorMessage is read only here, on Load, so it must be set before the form is shown; later
      // changes never reach the label, which cuts long text with an ellipsis.
      _LabelMain.Text = ErrorMessage;
    }

    private void _ButtonClose_Click(object sender, EventArgs e)
    {
      // The same button is both AcceptButton and CancelButton, so Enter and Esc close the dialog
      // exactly like a click.
      this.Close();
    }

    #endregion Методы обработки событий

    #region Методы Windows.Forms

    /// <summary>
    ///   Выполните определяемые приложением задачи, связанные с удалением, высвобождением
    ///   или сбросом неуправляемых ресурсов.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    ///   Обязательный метод для поддержки конструктора - не изменяйте
    ///   содержимое этого метода с помощью редактора кода.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources =  new System.ComponentModel.ComponentResourceManager(typeof(ErrorForm));
      this._LabelMain = new System.Windows.Forms.Label();
      this._PictureBox = new System.Windows.Forms.PictureBox();
      this._ButtonClose = new System.Windows.Forms.Button();
      this._LabelCaption = new System.Windows.Forms.Label();
      this._LabelDescr = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // _LabelMain
      // 
      this._LabelMain.AutoEllipsis = true;
      resources.ApplyResources(this._LabelMain, "_LabelMain");
      this._LabelMain.Name = "_LabelMain";
      // 
      // _PictureBox
      // 
      this._PictureBox.Image = global::Dravodor.JalmeZo.Updater.Properties.Resources.shield_yellow;
      resources.ApplyResources(this._PictureBox, "_PictureBox");
      this._PictureBox.Name = "_PictureBox";
      this._PictureBox.TabStop = false;
      // 
      // _ButtonClose
      // 
      resources.ApplyResources(this._ButtonClose, "_ButtonClose");
      this._ButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._ButtonClose.Name = "_ButtonClose";
      this._ButtonClose.UseVisualStyleBackColor = true;
      this._ButtonClose.Click += new System.EventHandler(this._ButtonClose_Click);
      // 
      // _LabelCaption
      // 
      resources.ApplyResources(this._LabelCaption, "_LabelCaption");
      this._LabelCaption.Name = "_LabelCaption";
      // 
      // _LabelDescr
      // 
      resources.ApplyResources(this._LabelDescr, "_LabelDescr");
      this._LabelDescr.Name = "_LabelDescr";
      // 
      // ErrorForm
      // 
      this.AcceptButton = this._ButtonClose;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._ButtonClose;
      this.Controls.Add(this._LabelDescr);
      this.Controls.Add(this._LabelCaption);
      this.Controls.Add(this._ButtonClose);
      this.Controls.Add(this._PictureBox);
      this.Controls.Add(this._LabelMain);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ErrorForm";
      this.Load += new System.EventHandler(this.ErrorForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    private System.ComponentModel.IContainer components;
    #endregion Методы Windows.Forms

    #region Поля Конструктора окна

    private System.Windows.Forms.Label _LabelMain;
    private System.Windows.Forms.PictureBox _PictureBox;
    private System.Windows.Forms.Button _ButtonClose;
    private System.Windows.Forms.Label _LabelCaption;
    private System.Windows.Forms.Label _LabelDescr;

    #endregion Поля Конструктора окна 

  } // class ErrorForm

} // namespace Dravodor.JalmeZo.Updater
