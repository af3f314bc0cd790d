/*
 * Lets listeners receive model notifications as a type and an object.
 */
using System;

namespace HtAccessLogic
{
    public interface IModelListener
    {
        void Update(ProjectLogic.NotificationType type, Object obj);
    }
}
