namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders.Wizard.Pages
{
	partial class SetupOrderFoldersPage
	{
		/// <summary>
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupOrderFoldersPage));
			this._SubfoldersOrderList = new System.Windows.Forms.ListView();
			this._SubfolderOrderMoveUpButton = new System.Windows.Forms.Button();
			this._SubfolderOrderMoveDown = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _SubfoldersOrderList
			// 

			resources.ApplyResources(this._SubfoldersOrderList, "_SubfoldersOrderList");
			this._SubfoldersOrderList.Name = "_SubfoldersOrderList";
			this._SubfoldersOrderList.UseCompatibleStateImageBehavior = false;
			this._SubfoldersOrderList.View = System.Windows.Forms.View.List;
			// 
			// _SubfolderOrderMoveUpButton
			// 
			resources.ApplyResources(this._SubfolderOrderMoveUpButton, "_SubfolderOrderMoveUpButton");
			this._SubfolderOrderMoveUpButton.Image = global::Dravodor.JalmeZo.ObjectDeleter.Plugin.Resources.image_up;
			this._SubfolderOrderMoveUpButton.Name = "_SubfolderOrderMoveUpButton";
			this._SubfolderOrderMoveUpButton.UseVisualStyleBackColor = true;
			this._SubfolderOrderMoveUpButton.Click += new System.EventHandler(this._SubfolderOrderMoveUpButton_Click);
			// 
			// _SubfolderOrderMoveDown
			// 
			resources.ApplyResources(this._SubfolderOrderMoveDown, "_SubfolderOrderMoveDown");
			this._SubfolderOrderMoveDown.Image = global::Dravodor.JalmeZo.ObjectDeleter.Plugin.Resources.image_down;
			this._SubfolderOrderMoveDown.Name = "_SubfolderOrderMoveDown";
			this._SubfolderOrderMoveDown.UseVisualStyleBackColor = true;
			this._SubfolderOrderMoveDown.Click += new System.EventHandler(this._SubfolderOrderMoveDown_Click);
			// 
			// SetupOrderFoldersPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._SubfolderOrderMoveDown);
			this.Controls.Add(this._SubfolderOrderMoveUpButton);
			this.Controls.Add(this._SubfoldersOrderList);
			this.Name = "SetupOrderFoldersPage";
			this.ValidatedPage += new System.EventHandler(this.SetupOrderFoldersPage_ValidatedPage);
			this.Controls.SetChildIndex(this._SubfoldersOrderList, 0);
			this.Controls.SetChildIndex(this._SubfolderOrderMoveUpButton, 0);
			this.Controls.SetChildIndex(this._SubfolderOrderMoveDown, 0);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ListView _SubfoldersOrderList;
		private System.Windows.Forms.Button _SubfolderOrderMoveUpButton;
		private System.Windows.Forms.Button _SubfolderOrderMoveDown;
		
	}
	
	partial class StartPage
	{
		/// <summary>
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartPage));
			this._LabelInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _LabelInfo
			// 
			resources.ApplyResources(this._LabelInfo, "_LabelInfo");
			this._LabelInfo.Name = "_LabelInfo";
			// 
			// StartPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._LabelInfo);
			this.Name = "StartPage";
			this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
			this.Controls.SetChildIndex(this._LabelInfo, 0);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label _LabelInfo;
		
	}
}
