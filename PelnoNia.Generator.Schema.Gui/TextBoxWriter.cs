/*
 * Routes TextWriter output into a TextBox or RichTextBox, passing each append to the control's UI
 * thread through Invoke. Text written before the control has a window handle is held in a
 * StringBuilder. The HandleCreated handler then flushes that buffer once the handle exists.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices; 


namespace PelnoNia.Generator.Schema.Gui
{
	/// <summary>
	/// TextWriter class which write into a TextBox
	/// </summary>
	public class TextBoxWriter : System.IO.TextWriter
	{
		#region Constructor
		/// <summary>
		/// Held as TextBoxBase so both constructors can share one field; a null sb means no text is
		/// pending.
		/// </summary>
		private TextBoxBase textBox;
		StringBuilder sb;
		
		public TextBoxWriter(TextBox textBox) 
		{
			this.textBox = textBox;
			textBox.HandleCreated += new EventHandler(OnHandleCreated);
		}


		public TextBoxWriter(RichTextBox textBox)
		{
			this.textBox = textBox;
			textBox.HandleCreated += new EventHandler(OnHandleCreated);
		}
		#endregion

	
		#region Public functions
		public void Clear()
		{
			textBox.Clear(); 
			// Discards any pending buffered text along with the box contents.
			sb = null; 
		}
		#endregion

		#region Overrides


		public override void Flush()
		{
			if (textBox.IsHandleCreated && sb != null)
				AppendToTextBox(sb.ToString());

			sb = null;
		}

		public override void Write(char c)
		{
			Write(c.ToString());
		}

		public override void Write(string s)
		{
			if (textBox.IsHandleCreated)
			{
				// Pending text is appended first and then flushed, so earlier writes reach the box
				// before s.
				if (sb != null)
				{
					sb.Append(s);
					Flush();
				}
				else
					AppendToTextBox(s);
			}
			else
			{
				if (sb == null)
					sb = new StringBuilder();

				sb.Append(s);
			}
		}

		public override void WriteLine(string s)
		{
			// For example, "abc" becomes "abc\r\n" and goes through Write.
			Write(s + "\r\n");
		}


		public override System.Text.Encoding Encoding
		{
			get { return Encoding.Default; }
		}


		public override object InitializeLifetimeService()
		{
			// return null to live forever
			return null;
		}
		#endregion
		#region Private Functions
		

		private delegate void AppendTextHandler(string s);

		void AppendToTextBox(string s)
		{
            // Invoke waits until the UI thread has run AppendText, and it needs a created handle,
            // which Write and Flush check first.
            textBox.Invoke(new AppendTextHandler(textBox.AppendText), new object[] { s });
		}

		private void OnHandleCreated(object sender, EventArgs e)
		{
			Flush();
		}
		#endregion
	}
}
