/*
 * A custom-drawn month calendar that stacks as many consecutive months as fit in its height,
 * starting from the month of Start, below three buttons that step back a month, jump to today, or
 * step forward a month. OnPaint draws each month and records its bounds in LISTR. The mouse
 * handlers hit-test those bounds, turn the point into a date with XYtoDATE, and hand it to
 * CREATESELECTION. CREATESELECTION widens the date to a range according to SelectionMode, raises
 * SELCHANGE, scrolls Start if the range is out of view, and repaints. DATERECT, XYtoDATE and the
 * Week selection all use the same culture first-day-of-week offset, so drawn cells, hit-testing
 * and week ranges line up.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar
{
	/// <summary>
	/// Month calendar control
	/// </summary>
	public class ww_monthcal : System.Windows.Forms.Control
	{
		#region Selection Mode
		public enum SMode
		{
			/// <summary>
			/// In Free mode a drag builds the range, or the next selection gets a fixed length if
			/// ndays was set beforehand.
			/// </summary>
			Day = 0, Week = 1, Month = 2, Free = 3 //day, week, month, free
		}
		#endregion
		#region Delegates & Events
		public delegate void SELECTION_CHANGE(DateTime seldate);
		/// <summary>
		/// Raised from CREATESELECTION with the date it was given, not the range start; in Week
		/// mode a click on a Wednesday passes that Wednesday.
		/// </summary>
		public event SELECTION_CHANGE SELCHANGE;
		#endregion
		#region Context Menu Strip (set by Controller)
		private ContextMenuStrip ccch = null;
		/// <summary>
		/// Shown by OnMouseDown on a right click over a date; leaving it null turns the menu off.
		/// </summary>
		public ContextMenuStrip _ContextMenuStrip
		{
			get { return ccch; }
			set { ccch = value; }
		}
		#endregion

		Button bt_prev;
		Button bt_home;
		Button bt_next;

		/// <summary>
		/// Inclusive bounds of the highlighted range, compared against midnight dates in OnPaint;
		/// CREATESELECTION normally sets them.
		/// </summary>
		DateTime SelectionStart=DateTime.Now;
		DateTime SelectionEnd=DateTime.Now;

		public ww_monthcal()
		{
			// UserPaint routes all drawing through OnPaint, and ResizeRedraw repaints on resize,
			// which matters because the number of months shown depends on the height.
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			bt_prev = new Button();
			bt_prev.FlatStyle = FlatStyle.Flat;
			bt_prev.FlatAppearance.BorderSize = 0;
			bt_prev.Top = 0;
			bt_prev.Height = 15;
			bt_prev.Click +=new EventHandler(bt_prev_Click);
			bt_prev.Paint += new PaintEventHandler(bt_prev_Paint);
			this.Controls.Add(bt_prev);

			bt_home = new Button();
			bt_home.FlatStyle = FlatStyle.Flat;
			bt_home.FlatAppearance.BorderSize = 0;
			bt_home.Top = 0;
			bt_home.Height = 15;
			bt_home.Click += new EventHandler(bt_home_Click);
			bt_home.Paint += new PaintEventHandler(bt_home_Paint);
			this.Controls.Add(bt_home);

			bt_next = new Button();
			bt_next.FlatStyle = FlatStyle.Flat;
			bt_next.FlatAppearance.BorderSize = 0;
			bt_next.Top = 0;
			bt_next.Height = 15;
			bt_next.Click += new EventHandler(bt_next_Click);
			bt_next.Paint += new PaintEventHandler(bt_next_Paint);
			this.Controls.Add(bt_next);
		}
		#endregion
		#region Properties
		/// <summary>
		/// Dates listed in EventWorkingDay are drawn in this colour unless they are also in
		/// Holidays, which take precedence. Each colour setter repaints at once.
		/// </summary>
		Color mHolidEvent = Color.Lime;
		public Color HolidEvent
		{
			get	{return mHolidEvent;}
			set		{mHolidEvent = value;Refresh();}
		}
		Color mHolid = Color.Red;
		public Color Holid
		{
			get	{return mHolid;}
			set		{mHolid = value;Refresh();}
		}
		Color mBackCalDates = Color.White;
		public Color BackCalDates
		{
			get	{return mBackCalDates;}
			set		{mBackCalDates = value;Refresh();}
		}
		Color mBackSelDates = Color.Gray;
		public Color BackSelDates
		{
			get	{return mBackSelDates;}
			set		{mBackSelDates = value;Refresh();}
		}
		/// <summary>
		/// Only the Year and Month are used, as the first visible month. The setter does not
		/// repaint, so callers invalidate themselves. Unset, it holds default(DateTime).
		/// </summary>
		DateTime mStart;
		public DateTime Start
		{
			get	{return mStart;}
			set		{mStart=value;}
		}
		SMode mSelectionMode = SMode.Day;
		public SMode SelectionMode
		{
			get {return mSelectionMode;}
			// Reapplies the new mode to the current SelectionStart, so switching to Week widens
			// the selected day to its whole week and raises SELCHANGE.
			set {mSelectionMode=value;CREATESELECTION(SelectionStart);}
		}
		/// <summary>
		/// -1 means no fixed length. A positive value is used once by the next Free-mode
		/// CREATESELECTION and then reset to -1.
		/// </summary>
		int mndays = -1;
		public int ndays
		{
			set { mndays = value; }
		}
		DateTime[] mEventWorkingDay = new DateTime[0];
		public DateTime[] EventWorkingDay
		{
			get {return mEventWorkingDay;}
			set {mEventWorkingDay=value;}
		}
		/// <summary>
		/// Matched by Date only. Assigning a new array does not repaint.
		/// </summary>
		DateTime[] mHolidays = new DateTime[0];
		public DateTime[] Holidays
		{
			get {return mHolidays;}
			set {mHolidays=value;}
		}
		#endregion
		#region Draw Buttons
		/// <summary>
		/// A 9-pixel pen with a triangle end cap on a 1-pixel downward segment draws a small arrow
		/// pointing down, toward later months in the stack. bt_prev uses a start cap, so its arrow
		/// points up.
		/// </summary>
		void bt_next_Paint(object sender,PaintEventArgs e)
		{
			e.Graphics.SmoothingMode=SmoothingMode.AntiAlias;
			Pen pmyPen = new Pen(this.ForeColor,9);
			pmyPen.EndCap=LineCap.Triangle;
			e.Graphics.DrawLine(pmyPen,e.ClipRectangle.Width/2,e.ClipRectangle.Height/2-2,e.ClipRectangle.Width/2,e.ClipRectangle.Height/2-1);
			pmyPen.Dispose();
		}
		void bt_home_Paint(object sender,PaintEventArgs e)
		{
			e.Graphics.SmoothingMode=SmoothingMode.AntiAlias;
			Pen pmyPen = new Pen(this.ForeColor,5);
			pmyPen.StartCap=LineCap.DiamondAnchor;
			e.Graphics.DrawLine(pmyPen,e.ClipRectangle.Width/2,e.ClipRectangle.Height/2,e.ClipRectangle.Width/2+1,e.ClipRectangle.Height/2);
			pmyPen.Dispose();
		}
		void bt_prev_Paint(object sender,PaintEventArgs e)
		{
			e.Graphics.SmoothingMode=SmoothingMode.AntiAlias;
			Pen pmyPen = new Pen(this.ForeColor,9);
			pmyPen.StartCap=LineCap.Triangle;
			e.Graphics.DrawLine(pmyPen,e.ClipRectangle.Width/2,e.ClipRectangle.Height/2+2,e.ClipRectangle.Width/2,e.ClipRectangle.Height/2+3);
			pmyPen.Dispose();
		}
		/// <summary>
		/// Only the view moves; the selection is unchanged.
		/// </summary>
		void bt_next_Click(object sender,EventArgs e)
		{
			Start=Start.AddMonths(1);
			Invalidate();
		}
		void bt_prev_Click(object sender,EventArgs e)
		{
			Start=Start.AddMonths(-1);
			Invalidate();
		}
		void bt_home_Click(object sender,EventArgs e)
		{
			Selection();
		}
		#endregion
		/// <summary>
		/// Resets the view and both bounds to today at midnight, then lets CREATESELECTION apply
		/// the mode, so Week mode selects today's week.
		/// </summary>
		public void Selection()
		{
			Start=DateTime.Now.Date;
			SelectionStart=Start;
			SelectionEnd=Start;
			CREATESELECTION(Start);
		}
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Math.Sign makes each wheel event move exactly one month whatever its delta, forward
			// for a positive delta. A zero delta changes nothing.
			Start=Start.AddMonths(Math.Sign(e.Delta));
			Invalidate();
			base.OnMouseWheel (e);
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			// Three equal thirds; with Width 140 each button is 46 wide, at 0, 46 and 93.
			bt_prev.Left=0		;bt_prev.Width=Width/3;
			bt_home.Left=Width/3;bt_home.Width=Width/3;
			bt_next.Left=Width-Width/3-1;bt_next.Width=Width/3;
			base.OnSizeChanged (e);
		}
		#region OnPaint
		protected override void OnPaint( PaintEventArgs e )
		{
			e.Graphics.SmoothingMode=SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint=System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			//font
			Brush FontBrush=new SolidBrush(ForeColor);
			Brush HolidBrush=new SolidBrush(mHolid);
			Brush HolidEventBrush=new SolidBrush(mHolidEvent);
			Brush BackCalBrush=new SolidBrush(mBackCalDates);
			Brush BackSelBrush=new SolidBrush(mBackSelDates);
			// One font height is the height of the title row, the weekday header row and each week
			// row.
			int FontHeight=(this.Font.Height);

			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Center;
			Font WDayFont=new Font(Font,FontStyle.Bold);


			LinearGradientBrush lgb=new LinearGradientBrush(e.ClipRectangle,this.BackColor,ControlPaint.Light(BackColor),90);
			e.Graphics.FillRectangle(lgb,e.ClipRectangle);

			
			int iyear=mStart.Year;
			int imonth=mStart.Month;
			// Leaves room for the 15-pixel-high buttons at the top.
			int y_start=15;

			float MinimumWidth=0;
			
			for(int x=0;x<7;x++)
			{
				string wdn=localdaynameFROMindex(x);
				MinimumWidth+=e.Graphics.MeasureString(wdn,WDayFont).Width;
			}

			// DATERECT of the last day gives its row's bottom relative to the month's top, which
			// is the month's full height. With fh 13 and the last day in row 4, that is 4*13+26+13
			// = 91.
			int MinimumHight=DATERECT(new DateTime(iyear,imonth,DateTime.DaysInMonth(iyear,imonth))).Bottom;

			MinimumSize=new Size((int)MinimumWidth,MinimumHight+y_start);

			// Rebuilt on every paint. Entry i is the month Start+i, which XYtoDATE relies on.
			LISTR.Clear();

			int numofmonths=0;
			// Draws months only while the next one fits entirely. Months differ in height because
			// they span four to six week rows.
			while((y_start+DATERECT(new DateTime(iyear,imonth,DateTime.DaysInMonth(iyear,imonth))).Bottom<Height))
			{
				LISTR.Add(new Rectangle(0,y_start,Width,DATERECT(new DateTime(iyear,imonth,DateTime.DaysInMonth(iyear,imonth))).Bottom));


				Rectangle list_rec=new Rectangle(0,y_start,Width,FontHeight);

				string txt=System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(imonth);
				txt+=" ";
				txt+=iyear.ToString();
				e.Graphics.DrawString(txt,WDayFont,FontBrush,list_rec,strFormat);

				for(int x=0;x<7;x++)
				{
					// Columns are Width/7 wide, so leftover pixels at the right stay unused.
					Rectangle dn_rec=new Rectangle(Width/7*x,y_start+FontHeight,Width/7,FontHeight);

					string wdn=localdaynameFROMindex(x);
					e.Graphics.DrawString(wdn,WDayFont,FontBrush,dn_rec,strFormat);
				}
				int li=0;


				Rectangle LastRecEllipse=Rectangle.Empty;
				Rectangle LastRecEllipse2=Rectangle.Empty;
				for(int x=1;x<=DateTime.DaysInMonth(iyear,imonth);x++)
				{
					DateTime dt=new DateTime(iyear,imonth,x);

					Rectangle dateRect=DATERECT(dt);
					dateRect.Y+=y_start;
					// When the day moves to a new week row, a rounded band is drawn across the
					// row: an inset rectangle with a circle at each end. The two circles are kept
					// as size and Y templates for the selection end caps.
					if(dateRect.Y!=li)
					{
						li=dateRect.Y;

						Rectangle rect=new Rectangle(FontHeight/2,li+1,Width-FontHeight,FontHeight-2);
						e.Graphics.FillRectangle(BackCalBrush,rect);

						LastRecEllipse = new Rectangle(0,li+1,FontHeight-2,FontHeight-2);
						e.Graphics.FillEllipse(BackCalBrush,LastRecEllipse);

						LastRecEllipse2 = new Rectangle(Width-FontHeight,li+1,FontHeight-2,FontHeight-2);
						e.Graphics.FillEllipse(BackCalBrush,LastRecEllipse2);

					}


					// A single-day selection is a capsule inside the cell. In a range, the start
					// cell gets a rounded left end, the end cell a rounded right end, and middle
					// cells are widened one pixel each side so neighbours join.
					if(dt>=SelectionStart&&dt<=SelectionEnd)
					{
						if(SelectionEnd==SelectionStart)
						{
							Rectangle r1=LastRecEllipse;
							r1.X=dateRect.X;
							Rectangle r2=LastRecEllipse2;
							r2.X=dateRect.Right-r2.Width-2;
							Rectangle r3=new Rectangle(r1.X+r1.Width/2,r1.Y,dateRect.Width-FontHeight+1,FontHeight-2);
							e.Graphics.FillEllipse(BackSelBrush,r1);
							e.Graphics.FillEllipse(BackSelBrush,r2);
							e.Graphics.FillRectangle(BackSelBrush,r3);

						}
						else
						{
							if(dt==SelectionStart)
							{
								Rectangle r1=LastRecEllipse;
								r1.X=dateRect.X;
								e.Graphics.FillEllipse(BackSelBrush,r1);
								r1.X+=r1.Width/2;
								r1.Width=dateRect.Width-FontHeight/2+2;
								e.Graphics.FillRectangle(BackSelBrush,r1);
							}
							if(dt==SelectionEnd)
							{
								Rectangle r2=LastRecEllipse2;
								r2.X=dateRect.Right-r2.Width-2;
								e.Graphics.FillEllipse(BackSelBrush,r2);
								r2.X=dateRect.X;
								r2.Width=dateRect.Width-FontHeight/2;
								e.Graphics.FillRectangle(BackSelBrush,r2);

							}
							if(dt!=SelectionStart&&dt!=SelectionEnd)
							{
								Rectangle r2=dateRect;
								r2.Y+=1;
								r2.Height-=2;
								r2.X-=1;
								r2.Width+=2;
								e.Graphics.FillRectangle(BackSelBrush,r2);
							}
						}

					}
					//now date
					if(dt==DateTime.Now.Date)
					{
						// Today is drawn after the selection as a mostly opaque BackColor overlay,
						// so it largely covers any selection on today's cell.
						Rectangle r2=dateRect;
						r2.X+=1;
						r2.Y+=1;
						r2.Width-=2;
						r2.Height-=2;
						Color c = Color.FromArgb(200,BackColor.R,BackColor.G,BackColor.B);
						using(SolidBrush TodayBrush=new SolidBrush(c))
							e.Graphics.FillRectangle(TodayBrush,r2);
					}
					//draw dates

					bool find=false;
					// Linear scans for each day. A date in both lists takes the holiday colour,
					// because find is tested first.
					foreach(DateTime holiday in mHolidays)
					{
						if(holiday.Date==dt.Date)
						{
							find=true;
							break;
						}
					}
					
					bool findWWD=false;
					foreach(DateTime holiday in mEventWorkingDay)
					{
						if(holiday.Date==dt.Date)
						{
							findWWD=true;
							break;
						}
					}

					if(find)
						e.Graphics.DrawString(x.ToString(),Font,HolidBrush,dateRect,strFormat);
					else
						if(findWWD)
						e.Graphics.DrawString(x.ToString(),Font,HolidEventBrush,dateRect,strFormat);
					else
						e.Graphics.DrawString(x.ToString(),Font,FontBrush,dateRect,strFormat);

				}

				// Steps down by this month's height and wraps month 12 to January of the next
				// year.
				y_start+=DATERECT(new DateTime(iyear,imonth,DateTime.DaysInMonth(iyear,imonth))).Bottom;
				imonth++;
				if (imonth==13)
				{
					imonth=1;
					iyear++;
				}
				numofmonths++;
			}

			
			this.bt_next.Refresh();
			this.bt_prev.Refresh();
			this.bt_home.Refresh();

			FontBrush.Dispose();
			HolidBrush.Dispose();
			HolidEventBrush.Dispose();
			BackCalBrush.Dispose();
			BackSelBrush.Dispose();
			strFormat.Dispose();
			WDayFont.Dispose();
			lgb.Dispose();
			
			base.OnPaint (e);
		}
		#endregion
		#region Mouse & Focus
		protected override void OnEnter(EventArgs e)
		{
			Focus();
			base.OnEnter (e);
		}
		/// <summary>
		/// SelectionStart is set to the clicked date before CREATESELECTION, so in Free mode a
		/// press anchors a new range and OnMouseMove extends it. The menu opens at the cell's X, 13
		/// pixels below the cell's top.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Point pt=new Point(e.X,e.Y);
			for(int list=0;list<LISTR.Count;list++)
			{
				Rectangle listRect=(Rectangle)LISTR[list];
				if(listRect.Contains(pt))
				{
					DateTime dt=XYtoDATE(e.X,e.Y-listRect.Y,list);
					SelectionStart=dt;
					CREATESELECTION(dt);
					if(e.Button==MouseButtons.Right&&_ContextMenuStrip!=null)
					{
						Rectangle dateRect=DATERECT(dt);
						Point menuPt=new Point(dateRect.X,dateRect.Y+listRect.Y+13);
						_ContextMenuStrip.Show(this,menuPt);
					}
				}
			}
			base.OnMouseDown (e);
		}
		/// <summary>
		/// Any held button extends the selection without moving the anchor. Dragging back before
		/// the anchor collapses the range to that date.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(e.Button!=MouseButtons.None)
			{
				Point pt=new Point(e.X,e.Y);
				for(int list=0;list<LISTR.Count;list++)
				{
					Rectangle listRect=(Rectangle)LISTR[list];
					if(listRect.Contains(pt))
					{
						DateTime dt=XYtoDATE(e.X,e.Y-listRect.Y,list);
						CREATESELECTION(dt);
					}
				}
			}
			base.OnMouseMove (e);
		}
		#endregion
		#region Utility Functions I
		#region local Day Name From index
		/// <summary>
		/// Rotates column 0 to the culture's FirstDayOfWeek; with Monday (1) first, index 6 gives
		/// 7, wrapped to 0 = Sunday.
		/// </summary>
		private string localdaynameFROMindex(int index)
		{
			System.Globalization.CultureInfo ci=System.Globalization.CultureInfo.CurrentCulture;

			int sindex=(int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
			int cindex=sindex+index;if(cindex>=7)cindex-=7;
			return ci.DateTimeFormat.GetAbbreviatedDayName((DayOfWeek)cindex);
		}
		#endregion
		#region Convert Calendar Date to Rectangle
		/// <summary>
		/// Returns the date's cell relative to the month's top. recX is the column of the 1st: with
		/// Monday first and the 1st on a Wednesday, recX = 2, and the 10th has offset 9+2 = 11,
		/// giving column 4 and row 1, so ry = 3*fh. If the 1st falls on a Sunday, recX = 7-1+0 = 6.
		/// </summary>
		private System.Drawing.Rectangle DATERECT(System.DateTime dt)
		{
			DateTime dt0=new DateTime(dt.Year,dt.Month,1);
			int rx=0;
			int ry=0;
			int fh=Font.Height;
			int fw=Width/7;
			//calc rx
			


			int recX = 0;
			int firstDayOfWeek = (int)dt0.DayOfWeek;
			int sysFirstDayOfWeek = (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

			if (sysFirstDayOfWeek <= firstDayOfWeek)
				recX = firstDayOfWeek - sysFirstDayOfWeek;
			else
				recX = 7 - sysFirstDayOfWeek + firstDayOfWeek;

			rx=(((int)((dt-dt0).TotalDays+recX))%7)*fw+1;

			ry=(int)(((dt-dt0).TotalDays+recX)/7) *fh+fh*2;
			return new Rectangle(rx,ry,fw,fh);
		}
		#endregion
		#region Y & X to Date
		/// <summary>
		/// Inverse of DATERECT; Y is relative to the month's top, and list picks month Start+list.
		/// With fw 20 and fh 13, X=85, Y=50 gives column 4, row 1, index 7+4-2 = 9, the 10th.
		/// Integer division truncates toward zero, so the weekday header row maps like the first
		/// week row. Blank or title positions are clamped to the 1st or the last day.
		/// </summary>
		private System.DateTime XYtoDATE(int X,int Y,int list)
		{
			System.DateTime dt0=new DateTime(mStart.Year,mStart.Month,1).AddMonths(list);

			int recX = 0;
			int firstDayOfWeek = (int)dt0.DayOfWeek;
			int sysFirstDayOfWeek = (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

			if (sysFirstDayOfWeek <= firstDayOfWeek)
				recX = firstDayOfWeek - sysFirstDayOfWeek;
			else
				recX = 7 - sysFirstDayOfWeek + firstDayOfWeek;

			int FontHeight=(this.Font.Height);
			int col_count=X/(Width/7);
			if(col_count>6)col_count=6;

			int row_count=(Y-FontHeight*2)/FontHeight;

			int index=7*row_count+col_count-recX;
			if(index<0)index=0;
			if(index>=DateTime.DaysInMonth(dt0.Year,dt0.Month))index=DateTime.DaysInMonth(dt0.Year,dt0.Month)-1;

			
			dt0=dt0.AddDays(index);
		
			return dt0;

		}
		#endregion
		#region Create Selection
		/// <summary>
		/// Day uses the date as is. Week goes back recX days to the culture's week start and spans
		/// seven days. Month covers the 1st to the last day.
		/// </summary>
		public void CREATESELECTION(DateTime seldate)
		{

			switch(mSelectionMode)
			{
				case SMode.Day:
					SelectionEnd=seldate;SelectionStart=seldate;
					break;
				case SMode.Week:
					int recX = 0;
					int firstDayOfWeek = (int)seldate.DayOfWeek;
					int sysFirstDayOfWeek = (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

					if (sysFirstDayOfWeek <= firstDayOfWeek)
						recX = firstDayOfWeek - sysFirstDayOfWeek;
					else
						recX = 7 - sysFirstDayOfWeek + firstDayOfWeek;

					SelectionStart=seldate.AddDays(-recX);
					SelectionEnd=SelectionStart.AddDays(6);
					break;
				case SMode.Month:
					SelectionStart=new DateTime(seldate.Year,seldate.Month,1);
					SelectionEnd=new DateTime(seldate.Year,seldate.Month,DateTime.DaysInMonth(seldate.Year,seldate.Month));
					break;
				default:
					// With ndays set to 3 and seldate the 5th, the range is the 5th to the 7th,
					// and the length is then cleared.
					if(mndays==-1)//free
					{
						if(seldate>=SelectionStart)
						{
							SelectionEnd=seldate;
							// Caps a drag at 31 inclusive days by pulling the start forward to 30
							// days before the end.
							if(SelectionEnd.Subtract(SelectionStart).Days>30)
								SelectionStart=SelectionEnd.AddDays(-30);
						}
						else
						{
							SelectionStart=seldate;
							SelectionEnd=seldate;
						}
					}
					else
					{
						SelectionStart=seldate;
						SelectionEnd=seldate.AddDays(mndays-1);
						mndays=-1;
					}

					break;
			}

			if(SELCHANGE!=null)
				SELCHANGE(seldate);

			DateTime m = new DateTime(Start.Year,Start.Month,1);


			// Uses the month count from the last paint. If the range lies wholly before the first
			// visible month or at or after the month past the last one painted, Start jumps to
			// SelectionStart. Before the first paint the count is 0, so any SelectionStart at or
			// after Start's month triggers the jump.
			if(SelectionEnd<m || SelectionStart>=m.AddMonths(LISTR.Count))
				Start=SelectionStart;

			Invalidate();
		}
		#endregion
		#endregion
		/// <summary>
		/// Boxed Rectangles in control coordinates, one per painted month; written by OnPaint and
		/// read by the mouse handlers and CREATESELECTION.
		/// </summary>
		ArrayList LISTR=new ArrayList();
	}
}
