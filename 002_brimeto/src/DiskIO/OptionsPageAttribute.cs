using System;
using Brimeto.DiskIO;

namespace Brimeto.DiskIO{
    //Used by the DLL interface so that its clear that a page
    //wants to be added to the options screen
    public class OptionsPageAttribute : Attribute
    {
    }//public class

}//namespace
