/*
 * Signal announcing that configs were loaded or refreshed from remote values.
 */
using PrineRex.Strange;


namespace PrineRex.Config
{
    public class ConfigChangedSignal : TapSignal { }
}
