/*
 * Combinable bit flags with one distinct bit per validation check, where None is zero.
 */
using System;

namespace BrimeTro.Express.Plugin
  {
  [Flags]
  enum ValidationControls
    {
    None = 0,
    Correspondent = 0x01,
    RegNumber = 0x02,
    RegDate = 0x04,
    Content = 0x08,
    Files = 0x10
    }
  }
