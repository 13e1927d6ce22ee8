// Namespaces that the game's files name in using directives and that hold no type of their own.
namespace PAC.Localization { }
namespace PAC.UserProfile.Events { }
namespace PAC.Object { }
namespace PAC.Scene { }
