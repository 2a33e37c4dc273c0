/*
 * Contract that only reports a Type and has no Run method.
 */
using System;

namespace ETHotfix
{
    public interface IAwakeSystem
    {
        Type Type();
    }
}
