// Stand-in for NHunspell.Hunspell of the NHunspell library, written from its callers (part 075): a spell checker
// over a Hunspell affix file and dictionary, checked by WeCantSpell.Hunspell.
using System;
using System.Collections.Generic;
using System.Linq;
using WeCantSpell.Hunspell;

namespace NHunspell
{
    public class Hunspell : IDisposable
    {
        private readonly WordList _WordList;

        public Hunspell(string affFile, string dictFile)
        {
            _WordList = WordList.CreateFromFiles(dictFile, affFile);
        }

        public bool Spell(string word)
        {
            return _WordList.Check(word);
        }

        public List<string> Suggest(string word)
        {
            return _WordList.Suggest(word).ToList();
        }

        public void Dispose()
        {
        }
    }
}
