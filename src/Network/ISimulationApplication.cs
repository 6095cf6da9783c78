using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace STSP.Network
{
    interface ISimulationApplication
    {
        /// <summary>
        /// Implement MOM method
        /// </summary>
        #region MOM

        // Implement subscribing object class attribute
        Task SubscribeObjectAttribute(string className);
        /// <summary>
        /// Limits the subscription to one attribute instead of the whole class.
        /// </summary>
        Task SubscribeObjectAttribute(string className, string attributeName);

        // Implement subscribing interaction class
        Task SubscribeInteraction(string className);

        // Implement registering object
        Task<string> RegisterObject(string className);

        // Implement deleting object
        Task DeleteObject(string className, int guidIndex);

        // Implement publishing declaration
        void DeclareObject(string className);

        /// <summary>
        /// Declares that this side publishes the given interaction class.
        /// </summary>
        void DeclareInteraction(string className);

        // Implement sending attribute value
        Task SendAttribute(string className, string attributeName, string attributeValue, int guidIndex = 0);

        // Implement sending interaction
        Task SendInteraction(string className, Dictionary<string, string> argumentDict);

        // Implement updating object individually
        Task UpdateObjectAttribute(string objectName, Dictionary<string, string> values, int guidIndex = 0);

        #endregion

        /// <summary>
        /// Receive class attributes asynchronously
        /// </summary>
        Action<string, int> NotifyNewObject { get; set; }
        /// <summary>
        /// Both take the class name and the GUID index of the object that was added or removed.
        /// </summary>
        Action<string, int> NotifyDelObject { get; set; }

        /// <summary>
        /// Maps class name to GUID index to GUID, so one class can hold several registered objects.
        /// </summary>
        Dictionary<string, Dictionary<int, string>> GetGuidDict();

        /// <summary>
        /// Returns whether the class already has an object at that GUID index.
        /// </summary>
        bool ContainGuidIndex(string className, int guidIndex);

        // Implement receiving object
        Action<string, int, string, string> RecieveObject { get; set; }

        // Implement receiving interaction
        Action<string, string, string> RecieveInteraction { get; }

        /// <summary>
        /// Binds a callback to one attribute of one object instance; the index defaults to 0, the
        /// first instance of the class.
        /// </summary>
        void AssignRecieveAttributeAction(string className, string attrName, Action<string> func, int guidIndex = 0);

        /// <summary>
        /// Reports the network connection state.
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Publishes the message on the interaction class of this application and marks it sent.
        /// </summary>
        Task Send(Message message);

        Task ConnectToHardware();

        /// <summary>
        /// Asks the application for the sim type and stores a non-null answer.
        /// </summary>
        Task RequestSimType();

        /// <summary>
        /// Asks the application for the lesson count of each subject; empty without an answer.
        /// </summary>
        Task<List<KeyValuePair<STSP.Database.Subject, int>>> RequestUpdateLesson();

        /// <summary>
        /// Plays each camera URI of the settings file on the player of its index.
        /// </summary>
        void InitLoadCameraSetting();
    }
}
