// Only the tests may mark a purchase paid (StandInStore.MarkNextPurchasePaid, PlayFabServer.PaidReceipts).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
