/*
 * Lists event kinds, numbered from zero, with EvtInitialState as the zero default.
 */
namespace Bribenor
{
    enum EvtTypeEnum
        {
            EvtInitialState = 0,
            EvtReserve,
            EvtSwitch,
            EvtAbnormal,
            EvtSetup
        }
}
