  /*
   * Defines the signing contract for an object holder. IManager signs in one call and returns one
   * SignResult per created signature record. IManager2 adds separate steps: initialize, find the
   * signature type for an object, show a creation form, collect the data to sign and write
   * signatures back.
   */
  using System;

  using Dravodor.JalmeZo.ObjectModel.Data;

  namespace Dravodor.JalmeZo.DigitalSignature.Sign
  {
      public interface IManager
      {
          /// <summary>
          /// Подписать объект
          /// </summary>
          /// <param name="objectForSign">Объект для подписи</param>
          /// <param name="signatureType">Ассоцированный DS.Type (если DS.Type - Null, то получаем ассоцированный DS.Type)</param>
          /// <returns>Информация о том, что создано</returns>
          SignResult[] Sign(IObjectHolder objectForSign, DS.OID signatureType, params DS.OID[] skipObjectsIDs);
          /// <summary>
          /// Same as the overload above, with a flag for showing UI. The params array of skipped
          /// object IDs may be empty.
          /// </summary>
          SignResult[] Sign(IObjectHolder objectForSign, DS.OID signatureType, bool showUI, params DS.OID[] skipObjectsIDs);
      }

      public interface IManager2 : IManager
      {
          void Initialize(IObjectHolder objectForSign);

          DS.OID GetSignatureTypeForObject(IObjectHolder objectForSign);

          void TestSign();

          bool ShowDigitalSignatureCreationForm(IObjectHolder objectForSign, DS.OID signatureType);

          /// <summary>
          /// The skipObjectsIDs parameter works as in Sign.
          /// </summary>
          SignData[] GetSignData(IObjectHolder objectForSign, DS.OID signatureType, params DS.OID[] skipObjectsIDs);

          /// <summary>
          /// Takes SignData entries of the same type that GetSignData returns, for the same object
          /// and signature type.
          /// </summary>
          void WriteSign(IObjectHolder objectForSign, DS.OID signatureType, SignData[] signData);

          Cryptography.Providers.IProviderAbility ProviderAbility { get; }
      }
  }
