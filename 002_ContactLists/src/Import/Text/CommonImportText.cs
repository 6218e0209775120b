using System;
using System.Collections;
using System.Windows.Forms;
using ContactLists;


namespace ContactLists.Import.Text
{
	/// <summary>
	/// Implementation of IcommonImportText
	/// </summary>
	public class CommonImportText : ICommonImportText, System.Collections.IEnumerable, System.Collections.IEnumerator
	{

		// Instance attributes
		private ArrayList	ItemLines = new ArrayList();
        /// <summary>
        /// Enumerates itself: GetEnumerator returns this, so all loops share one position. Load
        /// must run first, because enumer is only set there.
        /// </summary>
        private string FileSource;
        private DataConversion.TextFormat InputFormat;
        private System.IO.StreamReader readF;
        #region IEnumerator and IEnumerable members

        bool System.Collections.IEnumerator.MoveNext()
        {
            return enumer.MoveNext();
        }

        object System.Collections.IEnumerator.Current
        {
            get
            {
 
                return enumer.Current;
            }
        }

        void System.Collections.IEnumerator.Reset()
        {
            enumer.Reset();
        }

        private System.Collections.IEnumerator enumer;

        public System.Collections.IEnumerator GetEnumerator()
        {            
            // A second foreach continues from where the first left off unless Reset is called.
            return this;
        }


		#endregion

		public CommonImportText()  
		{}

	#region Propertys

		// Property Source
		public string Source
		{
			set
			{
                FileSource = value;
                // A null or empty path leaves the reader unset. Open failures become
                // DataConvertionException 124. The true argument lets the reader detect the
                // encoding from a byte order mark.
                if (FileSource != null && FileSource.Length != 0)
                {
                    try
                    {
                        readF = new System.IO.StreamReader(FileSource, true);
                    }
                    catch (Exception)
                    {
                        throw new DataConversion.DataConvertionException(124, "Text import", "Error opening source file. Please verify if file exists or access permissions.");
                    }
                }
			}
		}

		// Property ReadFormat
		public DataConversion.TextFormat ReadFormat
		{
			set
			{
				// ReadFormat.FixedWidth    [true/false]
				// ReadFormat.FieldSeparator[Char]
				// ReadFormat.HaveTextQualifier [true/false]
				// ReadFormat.Width         [int size]
				InputFormat = value;
			}
		}
	#endregion

		// Method: Virtual method: Interface IImportInput  
		public void Load()
		{
			// Read all file and store lines in private ArrayList
			string linha;
            // Reads to the end of the file. Empty lines are dropped because GetItemRaw returns
            // null for them.
            while ((linha = GetLine(ref readF)) != null)
            {
                string[] campos = GetItemRaw(InputFormat, linha);
                if (campos != null)
                    ItemLines.Add(new ArrayList(campos));
            }
            readF.Close();
            enumer = ItemLines.GetEnumerator();
            
			// Read up source lines and populate ArrayList ItemLines
		}

        string GetLine(ref System.IO.StreamReader rd)
        {
            return rd.ReadLine();
        }

        //Tokeniza a linha pelo Separador de Campos
        private string[] GetItemRaw(DataConversion.TextFormat format, string line)
        {
            // Returns on the first pass, so this loop acts as an if.
            while (line != null && line.Length == 0)
            {
                // ignores empty lines
                return null;
            }
            if (line == null)
            {
                // null tells lower layer that we are at eof
                return null;
            }

            // split the row out into each item
            string[] elements;

            char[] campoSeparador = new char[1] { format.FieldSeparator };

            if (format.FixedWidth)
            {
                //Tamanho Fixo
                string campo = "";
                // Fixed width splits on a run of exactly Width spaces. Example: Width 2 turns "ab
                // cd" into ["ab","cd"].
                for (int j = 0; j < format.Width; j++)
                    campo += " ";

                elements = SplitString(campo, line);
            }
            else
            {
               elements = line.Split(campoSeparador);
            }

            //Proveriguacao de qualificador de texto
            if (format.HaveTextQualifier)
            {
                //Ultimo campo
                string endValue = elements[elements.Length - 1].Trim();
                //caso seja a ultima coluna de seguira a regra...
                if (!endValue.Equals(""))
                {
                    // A quoted last value left open takes in the following lines, with their line
                    // breaks, until it closes; at the end of the file it stays as read.
                    while (endValue.Length > 0 && endValue[0] == format.TextQualifier && endValue[endValue.Length - 1] != format.TextQualifier)
                    {
                            string proxima = GetLine(ref readF);
                            if (proxima == null)
                                break;
                            line = line + "\r\n" + proxima;
                            if (format.FixedWidth)
                            {
                                string campo = "";
                                for (int a = 0; a < format.Width; a++)
                                    campo += " ";

                                elements = SplitString(campo, line);
                            }
                            else
                            {
                                elements = line.Split(campoSeparador);
                            }
                            endValue = elements[elements.Length - 1].Trim();
                        
                    }

                }

                //Mapendo os valores
                ArrayList arr = new ArrayList();
                // The pieces of a quoted value that were split on a separator inside it are rejoined
                // with the separator. Example with ';' and '"': ["a","\"b","c\""] becomes
                // ["a","\"b;c\""]. Qualifiers are kept in the values.
                if (elements.Length > 1)
                {
                    for (int f = 0; f < elements.Length; f++)
                    {
                        string nomeDaCela = elements[f];
                        while (f < (elements.Length - 1) && nomeDaCela.Trim().Length > 0 && nomeDaCela.Trim()[0] == format.TextQualifier
                            && (nomeDaCela.Trim().Length == 1 || nomeDaCela.Trim()[nomeDaCela.Trim().Length - 1] != format.TextQualifier))
                        {
                            nomeDaCela += format.FieldSeparator.ToString() + elements[f + 1];
                            f++;
                        }

                        arr.Add(nomeDaCela);
                    }

                    elements = (string[])arr.ToArray(typeof(string));
                }

            }

            return elements;
        }

        //Split string pelo Separador de campos para campos de texto com tamanho fixo
        private string[] SplitString(string Delimiter, string input)
        {

            // The delimiter is used as a regular expression pattern. Plain spaces match literally.
            System.Text.RegularExpressions.Regex Delim =
                new System.Text.RegularExpressions.Regex(Delimiter);

            string[] initial =
                Delim.Split(input);

            System.Collections.ArrayList final =
                new System.Collections.ArrayList();

            foreach (string str in initial)
                if (str != Delimiter)
                    final.Add(str);

            return (string[])final.ToArray(typeof(string));
        }

    }
}
