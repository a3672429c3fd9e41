# Helpers the script interpreter runs before the generated definitions.

# Stands in for an object that is not built: every call is accepted and answered with the
# object itself, so a script's calls on it have no effect.
class DevNullObject
  def initialize(*args)
  end

  def method_missing(name, *args, &block)
    self
  end

  def respond_to_missing?(name, include_private = false)
    true
  end
end

# Makes ref_class, a parameter reference class, hold a value of target_class and hand every
# call it does not define itself on to that value.
def __make_delegate_class(ref_class, target_class)
  ref_class.class_eval do
    def __getobj__
      @__delegate_obj
    end

    def __setobj__(obj)
      @__delegate_obj = obj
    end

    def method_missing(name, *args, &block)
      @__delegate_obj.__send__(name, *args, &block)
    end

    def respond_to_missing?(name, include_private = false)
      @__delegate_obj.respond_to?(name, include_private)
    end
  end
  ref_class
end
