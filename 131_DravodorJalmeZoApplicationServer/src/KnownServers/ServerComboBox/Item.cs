/*
 * Represents one known server in the server combo box, built from a name and connection-string
 * pair. ToString returns the name, so display, ordering and equality inherited from ItemBase all
 * follow it. ConnectionString refers to the registry entry by name when the registry holds that
 * name, and otherwise returns the stored string. DetailedInformation wraps that value in a short
 * multi-line description.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox
{
    [Serializable]
    internal class Item : Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox.Item, IConnectionStringSupplier, IDetailedInformationSupplier
    {
        public Item(IHotTrack hotTrack, [NotNull] string name, [NotNull] string connectionString)
            : base(hotTrack)
        {
            _Name = name;
            _ConnectionString = connectionString;
        }

        /// <summary>
        /// This method is automatically called by the combobox for rendering.
        /// </summary>
        /// <returns>
        /// Printed name.
        /// </returns>
        public override string ToString()
        {
            return _Name;
        }

        private string _Name;
        private string _ConnectionString;

        #region INTERFACE IConnectionStringSupplier

        public string ConnectionString
        {
            get
            {
                // For a registered name such as Main, this yields KnownConnectionString=Main
                // instead of the stored connection string.
                if (KnownConnectionStringsRegistry.Contains(_Name))
                {
                    return string.Format("{0}={1}", "KnownConnectionString", _Name);
                }
                else
                {
                    return _ConnectionString;
                }
            }
        }

        #endregion

        [NotNull]
        public static Item[] FromConnectionStrings([NotNull] IHotTrack hotTrack, [NotNull] Dictionary<string, string> connectionStrings)
        {
            // Creates one item per dictionary pair, in the dictionary's enumeration order. An
            // empty dictionary gives an empty array.
            Item[] oResult = new Item[connectionStrings.Count];
            int iIndex = 0;

            foreach (KeyValuePair<string, string> Connection in connectionStrings)
            {
                oResult[iIndex++] = new Item(hotTrack, Connection.Key, Connection.Value);
            } // foreach

            return oResult;
        }

        #region INTERFACE IDetailedInformationSupplier

        public string DetailedInformation
        {
            get
            {
                StringBuilder Builder = new StringBuilder();

                // The layout is a heading line, a blank line, a connection-string heading line,
                // then the connection string with no trailing newline.
                Builder.AppendLine(Resource.KnownServer);
                Builder.AppendLine();
                Builder.AppendLine(Resource.ConnectionString);
                Builder.Append(ConnectionString);

                return Builder.ToString();
            }
        }

        #endregion
    } // Item
} // Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox
