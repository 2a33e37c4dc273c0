/*
 * Same shape as IChangeSystem: it reports a Type and runs on an object.
 */
using System;

namespace ETHotfix
{
    public interface IDeserializeSystem
    {
        Type Type();

        void Run(object o);
    }
}
